/*
 * An FTP client built on raw sockets. Connect opens the control connection on host_sock, sends
 * USER and PASS, and checks the combined login reply. Each later command is sent as GBK text and
 * then read back through GetReply, which raises ShowMsgEvent with the raw text and throws on
 * status 400 or higher. LIST opens a data connection in one of two ways. It either connects to the
 * address from the PASV reply or accepts on a local listener announced with PORT. It then reads
 * the listing with ReadListing and parses it with GetFileInfo. Connect must succeed before any
 * other command, since they all share host_sock.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace LControl
{
    /// <summary>
    /// Signature of ShowMsgEvent, which receives the raw reply text decoded from the control
    /// connection.
    /// </summary>
    public delegate void ShowMsgDele(object sender, ShowMsgEventArgs e);

    public class ShowMsgEventArgs : EventArgs
    {
        /// <summary>
        /// May hold several CRLF-separated reply lines, because Connect passes everything it
        /// collected during login.
        /// </summary>
        public String Msg;

        public ShowMsgEventArgs(string msg)
        {
            Msg = msg;
        }
    }

    /// <summary>
    /// Parses only the last non-empty line of a reply. For "331 Need password\r\n230 Logged
    /// in\r\n", Reply is "230 Logged in", Status is 230 and Message is "Logged in".
    /// </summary>
    public class FTPReply
    {
        private int _Status;
        private string _Msg;
        private string _Reply;

        public int Status
        {
            get
            {
                return _Status;
            }
        }

        public string Reply
        {
            get
            {
                return _Reply;
            }
        }

        public string Message
        {
            get
            {
                return _Msg;
            }
        }

        public FTPReply(string replystr)
        {
            // An empty or CRLF-only reply leaves m_Strs empty, so the indexing below throws
            // IndexOutOfRangeException.
            var m_Strs = replystr.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            _Reply = m_Strs[m_Strs.Length - 1];
            int spaceplace = _Reply.IndexOf(" ");

            // With no space on the line, Status stays 0 and Message stays null. Convert.ToInt32
            // throws FormatException if the text before the first space is not a number.
            if (spaceplace != -1)
            {
                _Status = Convert.ToInt32(_Reply.Substring(0, spaceplace));
                // A line such as "200 " with nothing after the space leaves Message null.
                if (spaceplace + 1 < _Reply.Length)
                    _Msg = _Reply.Substring(spaceplace + 1);
            }
        }
    }


    /// <summary>
    /// 登陆失败时抛出此异常
    /// </summary>
    public class FTPLoginFailedException : Exception
    {
        public FTPLoginFailedException(string msg)
            : base(msg)
        {
        }
    }

    /// <summary>
    ///因Host命令无效、格式错误而应该抛出此异常
    /// </summary>
    public class FTPClientException : Exception
    {
        public FTPClientException(string msg)
            : base(msg)
        {
        }
    }

    /// <summary>
    /// 无返回值时抛出此异常
    /// </summary>
    public class FTPNoReplyException : Exception
    {
        public FTPNoReplyException(string msg)
            : base(msg)
        {
        }
    }

    /// <summary>
    ///文件信息为空时抛出此异常
    /// </summary>
    public class FTPNoFileInfoException : Exception
    {
        public FTPNoFileInfoException(string msg)
            : base(msg)
        {
        }
    }

    /// <summary>
    /// 客户端请求失败时抛出此异常
    /// </summary>
    public class FTPStatusException : Exception
    {
        public FTPStatusException(string msg)
            : base(msg)
        {
        }
    }

    /// <summary>
    ///文件信息类
    /// </summary>
    public class FTPFileInfo
    {
        /// <summary>
        /// Filled from one listing line by GetFileInfo: Attr is the permission column, such as
        /// "drwxr-xr-x", and Size is the fifth column.
        /// </summary>
        public long Size;
        public string Name;
        public string Attr;
        public bool IsDirectory;

        public FTPFileInfo(string name, long size, string attr,bool isdir)
        {
            Name = name;
            Size = size;
            Attr = attr;
            IsDirectory = isdir;
        }
    }

    /// <summary>
    ///文件集合类
    /// </summary>
    public class FTPFileInfoCollections
    {

        /// <summary>
        /// Untyped list; the indexer casts entries back to FTPFileInfo, and an index outside
        /// 0..Length-1 throws from ArrayList.
        /// </summary>
        System.Collections.ArrayList AllFiles;

        public FTPFileInfoCollections()
        {
            AllFiles = new System.Collections.ArrayList();
        }

        public void Add(FTPFileInfo fi)
        {
            AllFiles.Add(fi);
            return;
        }

        public FTPFileInfo this[int index]
        {
            get
            {
                return (FTPFileInfo)AllFiles[index];
            }
        }

        public void Clear()
        {
            AllFiles.Clear();
            return;
        }

        public int Length
        {
            get
            {
                return AllFiles.Count;
            }
        }
    }


    /// <summary>
    ///主FTP类，用于客户端操作FTP服务器
    /// </summary>
    public class FTPClient
    {
        /// <summary>
        /// Control connection, created by Connect and used by every command, PASV and PORT
        /// included.
        /// </summary>
        private Socket host_sock;
        /// <summary>
        /// Static, so all FTPClient instances share it. PORT binds to the current value and then
        /// increments it, so each active-mode listing uses the next port.
        /// </summary>
        private static int Data_Port = 10000;

        /// <summary>
        /// Read by LIST on every call, so changing DataTransMode affects the next listing.
        /// </summary>
        private FTPDataTransMode _DataTransMode = FTPDataTransMode.Pasv;

        public event ShowMsgDele ShowMsgEvent;

        public FTPClient()
        {
        }

        /// <summary>
        /// 联接FTP服务器
        /// </summary>
        /// <param name="host">主机地址</param>
        /// <param name="port">端口</param>
        /// <param name="user">用户名</param>
        /// <param name="password">密码</param>
        public void Connect(string host, int port, string user, string password)
        {
            host_sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            host_sock.Connect(host, port);
            // Any failure after the TCP connect, including an empty user name, closes the control
            // socket and rethrows.
            try
            {
                if (user == null || user == "")
                {
                    throw new FTPClientException("用户名不能为空!");
                }

                // USER and PASS are sent back to back without waiting. The greeting and both
                // replies are therefore collected together below, and only the last line is
                // judged.
                SendString(host_sock, string.Format("USER {0}\r\n", user), "GBK");
                SendString(host_sock, string.Format("PASS {0}\r\n", password), "GBK");

                // The loop accumulates data into result at offset actually until 1 second passes
                // with no data (SocketException, break) or the server closes (ret 0). The previous
                // ret is added at the top of each pass, so the final count is complete when the
                // loop exits.
                host_sock.ReceiveTimeout = 1000;
                byte[] result = new byte[host_sock.ReceiveBufferSize];
                int ret = 0;
                int actually = 0;
                do
                {
                    actually += ret;
                    try
                    {
                        ret = host_sock.Receive(result, actually, host_sock.ReceiveBufferSize - actually, SocketFlags.None);
                    }
                    catch (SocketException)
                    {
                        break;
                    }
                }
                while (ret > 0);

                string strResult = System.Text.Encoding.GetEncoding("GBK").GetString(result, 0, actually);
                FTPReply rep = new FTPReply(strResult);

                // Integer division maps 4xx and 5xx to 4 and 5, so 530 fails the login. A Status
                // of 0 from an unparsable line passes.
                if (rep.Status / 100 >= 4)
                {
                    throw new FTPLoginFailedException(rep.Message);
                }

                if (ShowMsgEvent != null)
                    ShowMsgEvent(this, new ShowMsgEventArgs(strResult));

                // 0 means Receive waits without limit; GetReply sets its own 200 ms timeout before
                // each read anyway.
                host_sock.ReceiveTimeout = 0;
                host_sock.Blocking = true;
            }
            catch (Exception)
            {
                host_sock.Close();
                throw;
            }
        }

        /// <summary>
        /// 关闭当前会话
        /// </summary>
        public void Close()
        {
            // Does nothing if Connect was never called or the socket is already disconnected.
            if (host_sock != null && host_sock.Connected)
                host_sock.Close();
        }


        /// <summary>
        /// Every caller in this class passes "GBK", so commands and replies use the same encoding.
        /// </summary>
        public static void SendString(Socket sock, string str, string EncodeName)
        {
            sock.Send(System.Text.Encoding.GetEncoding(EncodeName).GetBytes(str));
        }

        /// <summary>
        /// Makes a single Receive of up to 2048 bytes with a 200 ms timeout. Any part of a reply
        /// that arrives later is left for the next GetReply call. It throws FTPStatusException for
        /// status 400 or higher and FTPNoReplyException when nothing arrived.
        /// </summary>
        private FTPReply GetReply()
        {
            //Message format: stat .. \r\n

            byte[] buffer = new byte[2048];
            int ret = 0;
            host_sock.ReceiveTimeout = 200;

            try
            {
                ret = host_sock.Receive(buffer, 0, 2048, SocketFlags.None);
            }
            catch (SocketException)
            {
                //200ms后到时
            }

            // ret stays 0 both on timeout and when the server has closed the connection, and both
            // cases end in FTPNoReplyException.
            if (ret > 0)
            {
                string strResult = System.Text.Encoding.GetEncoding("GBK").GetString(buffer, 0, ret);
                if (ShowMsgEvent != null)
                    ShowMsgEvent(this, new ShowMsgEventArgs(strResult));

                FTPReply rep = new FTPReply(strResult);

                if (rep.Status >= 400)
                    throw new FTPStatusException(rep.Message);
                return rep;
            }
            throw new FTPNoReplyException("");
        }

        /// <summary>
        /// 改变目录(由于FTP的工作目录不同于代码中工作目录，每次操作都需传入所操作的目标的绝对地址或相对地址)
        /// </summary>
        /// <param name="Dir">绝对地址或相对地址</param>
        public void CWD(string Dir)
        {
            string command = string.Format("CWD {0}\r\n", Dir);
            SendString(host_sock, command, "GBK");
            // The reply is discarded; only its exceptions matter, so a refused directory change
            // throws FTPStatusException.
            GetReply();
            return;
        }

        /// <summary>
        /// 列出目录
        /// </summary>
        /// <param name="path">绝对地址或相对地址</param>
        public FTPFileInfoCollections LIST(string path)
        {
            string strbuffer = "";

            if (_DataTransMode == FTPDataTransMode.Pasv)
            {
                string datahost;
                int dataport;
                // PASV must be answered before connecting, since its reply supplies the data
                // address.
                PASV(out datahost, out dataport);

                // The data connection goes to the address of the PASV reply before LIST is sent.
                Socket data_sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    data_sock.Connect(datahost, dataport);
                    // TYPE A switches to ASCII mode for the text listing. The GetReply after LIST
                    // takes the preliminary reply that comes before the data.
                    SendString(host_sock, "TYPE A\r\n", "GBK"); GetReply();
                    SendString(host_sock, string.Format("LIST {0}\r\n", path), "GBK");
                    GetReply();
                }
                catch (Exception)
                {
                    data_sock.Close();
                    throw;
                }
                // Called outside the try because ReadListing closes data_sock itself on every
                // path.
                strbuffer = ReadListing(data_sock);
            }
            else
            {
                // In active mode the server connects back, so the listener must exist before LIST
                // is sent. Accept then blocks until that connection arrives.
                Socket data_listen_sock = PORT();
                try
                {
                    SendString(host_sock, "TYPE A\r\n", "GBK"); GetReply();
                    SendString(host_sock, string.Format("LIST {0}\r\n", path), "GBK");
                    Socket data_sock = data_listen_sock.Accept();
                    GetReply();
                    strbuffer = ReadListing(data_sock);
                }
                catch (Exception)
                {
                    data_listen_sock.Close();
                    throw;
                }
                // The accepted data socket is closed inside ReadListing; only the listener remains
                // to close here.
                data_listen_sock.Close();
            }
            // An empty listing, such as an empty directory, makes GetFileInfo throw
            // FTPNoFileInfoException.
            return GetFileInfo(strbuffer);
        }

        // Reads the listing from the data connection, closes it and takes the completion reply.
        private string ReadListing(Socket data_sock)
        {
            string strbuffer = "";
            try
            {
                byte[] buffer = new byte[4096];
                // The read ends when the server closes the data connection (ret 0) or after 1
                // second with no data.
                data_sock.ReceiveTimeout = 1000;
                int ret;

                do
                {
                    try
                    {
                        ret = data_sock.Receive(buffer, 4096, SocketFlags.None);
                    }
                    catch (SocketException)
                    {
                        break;
                    }
                    if (ret > 0)
                        strbuffer += System.Text.Encoding.GetEncoding("GBK").GetString(buffer, 0, ret);
                }
                while (ret > 0);
            }
            catch (Exception)
            {
                data_sock.Close();
                throw;
            }

            data_sock.Close();
            // Takes the completion reply after the data connection is closed. Silence within 200
            // ms is ignored, but a status of 400 or higher still throws FTPStatusException.
            try
            {
                GetReply();
            }
            catch (FTPNoReplyException)
            {
            }
            return strbuffer;
        }

        private Socket PORT()
        {
            // This takes the first IPv4 address the local host name resolves to. The listener is
            // bound to that same address.
            IPAddress ipaddress = Array.Find(System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList, a => a.AddressFamily == AddressFamily.InterNetwork);
            // The PORT argument is h1,h2,h3,h4,p1,p2 with port = p1*256+p2. For Data_Port 10000 it
            // sends 39,16, since 39*256+16 = 10000.
            SendString(host_sock, string.Format("PORT {0},{1},{2}\r\n", ipaddress.ToString().Replace('.', ','), Data_Port / 256, Data_Port % 256), "GBK");
            GetReply();

            Socket data_listen_sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // The post-increment binds to the same value that was announced above and then moves
            // on to the next port.
            data_listen_sock.Bind(new IPEndPoint(ipaddress, Data_Port++));
            data_listen_sock.Listen(5);
            return data_listen_sock;
        }

        private void PASV(out string host, out int port)
        {
            SendString(host_sock, "PASV\r\n", "GBK");
            FTPReply reply = GetReply();

            if (reply != null)
            {
                int left = reply.Message.LastIndexOf("(");
                int right = reply.Message.LastIndexOf(")");
                if (right > left)
                {
                    string[]Addrs = reply.Message.Substring(left + 1, right - left - 1).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (Addrs.Length >= 6)
                    {
                        port = Convert.ToInt32(Addrs[4]) * 256 + Convert.ToInt32(Addrs[5]);
                        host = string.Format("{0}.{1}.{2}.{3}", Addrs[0], Addrs[1], Addrs[2], Addrs[3]);
                        return;
                    }
                    else
                        throw new FTPClientException("");
                }
                else
                    throw new FTPClientException("");
            }
            else
                throw new FTPClientException("");
        }


        public FTPFileInfoCollections GetFileInfo(string fistr)
        {
            var spi = fistr.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (spi.Length == 0)
                throw new FTPNoFileInfoException("");

            FTPFileInfoCollections files = new FTPFileInfoCollections();
            foreach (var it in spi)
            {
                // A limit of 9 fields keeps a name that contains spaces whole in strs[8]. The
                // fields are permissions, link count, owner, group, size, three date and time
                // fields, and the name. Lines with fewer fields, such as a "total" header, are
                // skipped.
                var strs = it.Split(new char[] { ' ' }, 9, StringSplitOptions.RemoveEmptyEntries);
                if (strs.Length == 9)
                {
                    // Only a leading 'd' marks a directory; every other type, symbolic links
                    // included, is stored as a file.
                    if (strs[0][0] == 'd')
                    {
                        // Convert.ToInt64 throws FormatException if the fifth column is not
                        // numeric.
                        files.Add(new FTPFileInfo(strs[8], Convert.ToInt64(strs[4]), strs[0], true));
                    }
                    else
                    {
                        files.Add(new FTPFileInfo(strs[8], Convert.ToInt64(strs[4]), strs[0], false));
                    }
                }
            }
            return files;
        }

        public FTPDataTransMode DataTransMode
        {
            get
            {
                return _DataTransMode;
            }

            set
            {
                _DataTransMode = value;
            }
        }
    }
}
