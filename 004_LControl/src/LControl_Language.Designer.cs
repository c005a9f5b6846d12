namespace LControl {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LControl_Language {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LControl_Language() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LControl.LControl_Language", typeof(LControl_Language).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   为该资源类型重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string strCancel {
            get {
                return ResourceManager.GetString("strCancel", resourceCulture);
            }
        }
        
        internal static string strConfirm {
            get {
                return ResourceManager.GetString("strConfirm", resourceCulture);
            }
        }
        
        internal static string strDesignTip1 {
            get {
                return ResourceManager.GetString("strDesignTip1", resourceCulture);
            }
        }
        
        internal static string strDriveType1 {
            get {
                return ResourceManager.GetString("strDriveType1", resourceCulture);
            }
        }
        
        internal static string strDriveType2 {
            get {
                return ResourceManager.GetString("strDriveType2", resourceCulture);
            }
        }
        
        internal static string strDriveType3 {
            get {
                return ResourceManager.GetString("strDriveType3", resourceCulture);
            }
        }
        
        internal static string strDriveType4 {
            get {
                return ResourceManager.GetString("strDriveType4", resourceCulture);
            }
        }
        
        internal static string strDriveType5 {
            get {
                return ResourceManager.GetString("strDriveType5", resourceCulture);
            }
        }
        
        internal static string strDriveType6 {
            get {
                return ResourceManager.GetString("strDriveType6", resourceCulture);
            }
        }
        
        internal static string strDriveType7 {
            get {
                return ResourceManager.GetString("strDriveType7", resourceCulture);
            }
        }
        
        internal static string strDriveView_Fixed {
            get {
                return ResourceManager.GetString("strDriveView_Fixed", resourceCulture);
            }
        }
        
        internal static string strDriveView_Name {
            get {
                return ResourceManager.GetString("strDriveView_Name", resourceCulture);
            }
        }
        
        internal static string strDriveView_Removable {
            get {
                return ResourceManager.GetString("strDriveView_Removable", resourceCulture);
            }
        }
        
        internal static string strErr1 {
            get {
                return ResourceManager.GetString("strErr1", resourceCulture);
            }
        }
        
        internal static string strErr2 {
            get {
                return ResourceManager.GetString("strErr2", resourceCulture);
            }
        }
        
        internal static string strErrCap {
            get {
                return ResourceManager.GetString("strErrCap", resourceCulture);
            }
        }
        
        internal static string strFile {
            get {
                return ResourceManager.GetString("strFile", resourceCulture);
            }
        }
        
        internal static string strFileView_Name {
            get {
                return ResourceManager.GetString("strFileView_Name", resourceCulture);
            }
        }
        
        internal static string strFileView_Size {
            get {
                return ResourceManager.GetString("strFileView_Size", resourceCulture);
            }
        }
        
        internal static string strFO_Cap {
            get {
                return ResourceManager.GetString("strFO_Cap", resourceCulture);
            }
        }
        
        internal static string strFO_CB1 {
            get {
                return ResourceManager.GetString("strFO_CB1", resourceCulture);
            }
        }
        
        internal static string strFO_CB2 {
            get {
                return ResourceManager.GetString("strFO_CB2", resourceCulture);
            }
        }
        
        internal static string strFO_CBI1 {
            get {
                return ResourceManager.GetString("strFO_CBI1", resourceCulture);
            }
        }
        
        internal static string strFO_CBI2 {
            get {
                return ResourceManager.GetString("strFO_CBI2", resourceCulture);
            }
        }
        
        internal static string strFolder {
            get {
                return ResourceManager.GetString("strFolder", resourceCulture);
            }
        }
        
        internal static string strInvalidPath {
            get {
                return ResourceManager.GetString("strInvalidPath", resourceCulture);
            }
        }
        
        internal static string strLF_CopyTip {
            get {
                return ResourceManager.GetString("strLF_CopyTip", resourceCulture);
            }
        }
        
        internal static string strLF_MoveTip {
            get {
                return ResourceManager.GetString("strLF_MoveTip", resourceCulture);
            }
        }
        
        internal static string strMenu_Copy {
            get {
                return ResourceManager.GetString("strMenu_Copy", resourceCulture);
            }
        }

        internal static string strMenu_CopyTo {
            get {
                return ResourceManager.GetString("strMenu_CopyTo", resourceCulture);
            }
        }

        internal static string strMenu_Cut {
            get {
                return ResourceManager.GetString("strMenu_Cut", resourceCulture);
            }
        }

        internal static string strMenu_Delete {
            get {
                return ResourceManager.GetString("strMenu_Delete", resourceCulture);
            }
        }

        internal static string strMenu_MoveTo {
            get {
                return ResourceManager.GetString("strMenu_MoveTo", resourceCulture);
            }
        }
        
        internal static string strMenu_NewFolder {
            get {
                return ResourceManager.GetString("strMenu_NewFolder", resourceCulture);
            }
        }
        
        internal static string strMenu_Paste {
            get {
                return ResourceManager.GetString("strMenu_Paste", resourceCulture);
            }
        }
        
        internal static string strMenu_Refresh {
            get {
                return ResourceManager.GetString("strMenu_Refresh", resourceCulture);
            }
        }
        
        internal static string strMsgCap1 {
            get {
                return ResourceManager.GetString("strMsgCap1", resourceCulture);
            }
        }
        
        internal static string strNF_Cap {
            get {
                return ResourceManager.GetString("strNF_Cap", resourceCulture);
            }
        }
        
        internal static string strNF_lab1 {
            get {
                return ResourceManager.GetString("strNF_lab1", resourceCulture);
            }
        }
        
        internal static string strRefreshErr {
            get {
                return ResourceManager.GetString("strRefreshErr", resourceCulture);
            }
        }
        
        internal static string strRootText {
            get {
                return ResourceManager.GetString("strRootText", resourceCulture);
            }
        }
        
        internal static string strTB_CopyTo {
            get {
                return ResourceManager.GetString("strTB_CopyTo", resourceCulture);
            }
        }
        
        internal static string strTB_Delete {
            get {
                return ResourceManager.GetString("strTB_Delete", resourceCulture);
            }
        }
        
        internal static string strTB_Filter {
            get {
                return ResourceManager.GetString("strTB_Filter", resourceCulture);
            }
        }
        
        internal static string strTB_Folder {
            get {
                return ResourceManager.GetString("strTB_Folder", resourceCulture);
            }
        }
        
        internal static string strTB_GoTo {
            get {
                return ResourceManager.GetString("strTB_GoTo", resourceCulture);
            }
        }
        
        internal static string strTB_MoveTo {
            get {
                return ResourceManager.GetString("strTB_MoveTo", resourceCulture);
            }
        }
        
        internal static string strTB_Property {
            get {
                return ResourceManager.GetString("strTB_Property", resourceCulture);
            }
        }
        
        internal static string strTB_Refresh {
            get {
                return ResourceManager.GetString("strTB_Refresh", resourceCulture);
            }
        }
        
        internal static string strTB_Upward {
            get {
                return ResourceManager.GetString("strTB_Upward", resourceCulture);
            }
        }
        
        internal static string strTB_View {
            get {
                return ResourceManager.GetString("strTB_View", resourceCulture);
            }
        }
        
        internal static string strTM_Detail {
            get {
                return ResourceManager.GetString("strTM_Detail", resourceCulture);
            }
        }
        
        internal static string strTM_Icon {
            get {
                return ResourceManager.GetString("strTM_Icon", resourceCulture);
            }
        }
        
        internal static string strTM_List {
            get {
                return ResourceManager.GetString("strTM_List", resourceCulture);
            }
        }
        
        internal static string strTotalFreeSize {
            get {
                return ResourceManager.GetString("strTotalFreeSize", resourceCulture);
            }
        }
        
        internal static string strTotalSize {
            get {
                return ResourceManager.GetString("strTotalSize", resourceCulture);
            }
        }
        
        internal static string strType {
            get {
                return ResourceManager.GetString("strType", resourceCulture);
            }
        }
    }
}
