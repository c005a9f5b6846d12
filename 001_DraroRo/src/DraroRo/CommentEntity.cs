/*
 * Holds one review's avatar path, text, SKU label and picture paths as settable properties;
 * listPath stays null until assigned.
 */
using System.Collections.Generic;

namespace DraroRo
{
    public class CommentEntity
    {
        /// <summary>
        /// 头像地址
        /// Avatar address
        /// </summary>
        public string strHeadPath { get; set; }

        public string strContent { get; set; }

        public string strSKU { get; set; }

        public string strPicPath { get; set; }

        public List<string> listPath { get; set; }

    }
}
