namespace LControl
{
	/// <summary>
	/// How FTPClient opens a data connection: Pasv connects to the address of the PASV reply, Port listens for the
	/// server.
	/// </summary>
	public enum FTPDataTransMode
	{
		Pasv,
		Port
	}

	/// <summary>
	/// Kind of an ItemInfo. Directory is another name of Folder: items are made as Folder and tested as Directory.
	/// </summary>
	public enum FileType
	{
		File,
		Folder,
		Directory = Folder
	}

	/// <summary>
	/// A root that lists the drives (Computer) or one folder (Folder).
	/// </summary>
	public enum NodeKind
	{
		Computer,
		Folder
	}

	/// <summary>
	/// How the filter text is compared with names: exactly, as a wildcard or as a regular expression.
	/// </summary>
	public enum CmpType
	{
		None,
		Wildcard,
		RegularExp
	}

	public delegate void FileDoubleClickDele(object sender, FileDoubleClickArgs e);

	public delegate void AfterSelectEventHandler(object sender, FolderBrowserEventArgs e);

	public delegate void GetAllDriveDelegate(out LDriveInfo[] di);

	public delegate void GetSubDirectoryDelegate(string path, out LDirectoryInfo[] Dirs);
}
