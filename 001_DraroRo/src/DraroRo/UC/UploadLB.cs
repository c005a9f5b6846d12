/*
 * Declares an empty partial part of the upload control and a list entry class pairing display text
 * with a value string and two picture paths; list controls that show objects call ToString, so
 * they display the text while code reads the value and pictures back from the selected entry.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System.Windows.Forms;
using System.Net.Mail;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Security.Cryptography;

namespace DraroRo.UC
{
    public partial class UC_UploadLB : UserControl
    {
    }
    public class cItem
    {
        private string text;
        private string values;
        private string _img;
        private string _rimg;

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        public string Img
        {
            get
            {
                return _img;
            }
            set
            {
                _img = value;
            }
        }

        public string RImg
        {
            get
            {
                return _rimg;
            }
            set
            {
                _rimg = value;
            }
        }
        public string Values
        {
            get
            {
                return values;
            }
            set
            {
                values = value;
            }
        }
        /// <summary>
        /// Leaves Img and RImg null, so callers reading them must handle an entry without pictures.
        /// </summary>
        public cItem(string _Text, string _Values)
        {
            Text = _Text;
            Values = _Values;
        }
        /// <summary>
        /// Sets the picture fields directly; the Img and RImg setters do the same assignment with
        /// no checks.
        /// </summary>
        public cItem(string _Text, string _Values, string img, string rimg)
        {
            Text = _Text;
            Values = _Values;
            _img = img;
            _rimg = rimg;
        }
        /// <summary>
        /// Returns the stored text unchanged, including null when null was passed in.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }//方法重写。
    }
}
