/*
 * Declares WaterPositionMode, the five anchor points (four corners plus the center) where a
 * watermark is placed.
 */
using System.Drawing.Imaging;
using System.Xml.Serialization;
using System.Web;
using System.Data.SQLite;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using System.Web.Script.Serialization;

/// <summary>
/// 方便取值项目中常用方法
/// </summary>
public static partial class Helper
{
    public enum WaterPositionMode
    { 
        LeftTop=0,LeftBottom=1,RightTop=2,RightBottom=3,Center=4
    }
   
}
