/*
 * Stand-in for the shop-site login window (sign-in services are not rebuilt, and the site cannot be
 * reached from here). It is a plain form: it shows the address the caller names, and the user pastes
 * the Cookie header of a session signed in elsewhere. OK stores that string in
 * HelperGlobal.global_cookies, which the HTTP helpers send as their Cookie header, and the value of
 * its _tb_token_ cookie in HelperGlobal.global_token, which they send as the _tb_token_ field. The
 * session's nick cookie _nk_ is kept as it stands (url-encoded, safe in file names and CSV cells) in
 * HelperGlobal.golbal_raw_nickname, and decoded (url and \u escapes) in HelperGlobal.global_nickname,
 * which the shop services receive as "nick".
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DraroRo
{
    public partial class TB_Login : Form
    {
        /// <summary>
        /// The flag is true at the only call; the form does not read it.
        /// </summary>
        public TB_Login(string url, bool b)
        {
            InitializeComponent();
            txtUrl.Text = url;
            txtCookies.Text = HelperGlobal.global_cookies;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string cookies = txtCookies.Text.Trim();
            string token = "", nick = "";
            foreach (string part in cookies.Split(';'))
            {
                int i = part.IndexOf('=');
                if (i > 0 && part.Substring(0, i).Trim() == "_tb_token_")
                {
                    token = part.Substring(i + 1).Trim();
                }
                else if (i > 0 && part.Substring(0, i).Trim() == "_nk_")
                {
                    nick = part.Substring(i + 1).Trim();
                }
            }
            HelperGlobal.global_cookies = cookies;
            HelperGlobal.global_token = token;
            HelperGlobal.golbal_raw_nickname = nick;
            HelperGlobal.global_nickname = Regex.Unescape(Uri.UnescapeDataString(nick));
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
