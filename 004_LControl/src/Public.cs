/*
 * Holds the data types shared by the file and drive view controls. ListView items carry an
 * ItemInfo or LDriveInfo in their Tag, and the two comparers read those tags to sort a view by the
 * chosen column and direction. LFileInfo, LDirectoryInfo and LDriveInfo hold field-by-field
 * snapshots of the System.IO objects they are built from. Wildcard matches names against patterns.
 * LPath splits a path string into LPathNode entries, each with its own cumulative full path, and
 * supports comparison, containment and stepping up one level.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace LControl {
	// 给FileView使用的数据结构
	public class ItemInfo {
		// 项目类别
		public FileType Type;
		// 项目信息
		public Object Info;

		/// <summary>
		/// Stores the arguments as given; Info must be an LDirectoryInfo when type is Directory and
		/// an LFileInfo otherwise, because the copy constructor casts by Type.
		/// </summary>
		public ItemInfo( FileType type, Object info ) {
			Type = type;
			Info = info;
		}
		// 复制构造函数
		public ItemInfo( ItemInfo item ) {
			Type = item.Type;
			// Only Directory maps to LDirectoryInfo; every other FileType is cast to LFileInfo,
			// and a mismatched Info throws InvalidCastException.
			if( Type == FileType.Directory ) {
				Info = new LDirectoryInfo( ( LDirectoryInfo ) item.Info );
			} else {
				Info = new LFileInfo( ( LFileInfo ) item.Info );
			}
		}
	}
	// 用于FileView排序
	public class FileViewItemCompare: IComparer {
		/// <summary>
		/// Index into each item's SubItems; column 2 is compared as a file length rather than as
		/// text.
		/// </summary>
		private int ColumnIndex;
		private SortOrder Order;

		// 构造函数
		public FileViewItemCompare( int Index, SortOrder order ) {
			ColumnIndex = Index;
			Order = order;
		}
		// 结果排序方向的属性
		public SortOrder Sorting {
			get { return Order; }
			set { Order = value; }
		}
		// 排序列号的属性
		public int Column {
			get { return ColumnIndex; }
			set { ColumnIndex = value; }
		}

		// 比较方法
		public int Compare( object item1, object item2 ) {
			ListViewItem item_1 = item1 as ListViewItem;
			ListViewItem item_2 = item2 as ListViewItem;
			if( ( ( ItemInfo ) item_1.Tag ).Type == ( ( ItemInfo ) item_2.Tag ).Type ) {
				// Columns other than 2 compare the subitem text with string.Compare, and
				// Descending negates the result.
				if( ColumnIndex != 2 ) {
					if( Order == SortOrder.Ascending ) {
						return string.Compare( item_1.SubItems[ ColumnIndex ].Text, item_2.SubItems[ ColumnIndex ].Text );
					} else {
						return -string.Compare( item_1.SubItems[ ColumnIndex ].Text, item_2.SubItems[ ColumnIndex ].Text );
					}
				} else {
					// 比较两个文件的长度
					long length = 0;
					ItemInfo itemInfo = ( ItemInfo ) item_1.Tag;
					if( itemInfo.Type == FileType.File ) {
						length = ( ( LFileInfo ) itemInfo.Info ).Length;
					}
					itemInfo = ( ItemInfo ) item_2.Tag;
					if( itemInfo.Type == FileType.File ) {
						length -= ( ( LFileInfo ) itemInfo.Info ).Length;
					}
					if( Order == SortOrder.Ascending ) {
						return Math.Sign( length );
					} else {
						return -Math.Sign( length );
					}
				}
			} else {
				// When the types differ, the result ignores Order: a Directory item always ranks
				// after the other item, so folders stay on the same side in both directions.
				if( ( ( ItemInfo ) item_1.Tag ).Type == FileType.Directory ) {
					return 1;
				} else {
					return -1;
				}
			}
		}
	}
	//用于DriveView排序的结构
	public class DriveViewComparer: IComparer {
		private int ColumnIndex;
		private SortOrder Order;
		// 构造函数
		public DriveViewComparer( int Index, SortOrder order ) {
			ColumnIndex = Index;
			Order = order;
		}
		
		// 结果排序方向的属性
		public SortOrder Sorting {
			get { return Order; }
			set { Order = value; }
		}
		// 排序列号的属性
		public int Column {
			get { return ColumnIndex; }
			set { ColumnIndex = value; }
		}

		// 比较方法
		public int Compare( Object Item1, Object Item2 ) {
			try {
				// 将Item1和Item2分别转化为ListView项目
				LDriveInfo di_1 = ( LDriveInfo ) ( ( ListViewItem ) Item1 ).Tag;
				LDriveInfo di_2 = ( LDriveInfo ) ( ( ListViewItem ) Item2 ).Tag;
				
				// 比较新转化的对象ColumnIndex列表项之间的大小

				// i为列号
				int i = ColumnIndex;

				switch( i ) {
					case 0:
						// 名称
						if( Order == SortOrder.Ascending ) {
							return string.Compare( di_1.Name, di_2.Name );
						} else {
							return -string.Compare( di_1.Name, di_2.Name );
						}
					// Every pair counts as equal in this column, so the sort does not reorder
					// items by drive type.
					case 1:
						// 驱动器类型
						// 暂时无操作
						return 0;
					case 2:
						// 总空间
						int dTotalSize;
						// Uses explicit branches to get -1, 0 or 1. Example: sizes of 500 and 200
						// give 1, or -1 when sorting Descending.
						if( di_1.TotalSize > di_2.TotalSize ) {
							dTotalSize = 1;
						} else if( di_1.TotalSize == di_2.TotalSize ) {
							dTotalSize = 0;
						} else {
							dTotalSize = -1;
						}
						if( Order == SortOrder.Ascending ) {
							return dTotalSize;
						} else {
							return -dTotalSize;
						}
					case 3:
						// 可用空间
						int dTotalFreeSpace;
						// Sorts on TotalFreeSpace, not AvailableFreeSpace, using the same -1, 0 or
						// 1 pattern as column 2.
						if( di_1.TotalFreeSpace > di_2.TotalFreeSpace ) {
							dTotalFreeSpace = 1;
						} else if( di_1.TotalFreeSpace == di_2.TotalFreeSpace ) {
							dTotalFreeSpace = 0;
						} else {
							dTotalFreeSpace = -1;
						}
						if( Order == SortOrder.Ascending ) {
							return dTotalFreeSpace;
						} else {
							return -dTotalFreeSpace;
						}
					default:
						// 无操作
						return 0;
				}
			} catch( Exception ) {
				return 2;
			}
		}
	}
	//用于文件类型转换
	public class LFileInfo {
		public FileAttributes Attributes;
		public DateTime CreationTime, CreationTimeUtc;
		public string Extension, FullName;
		public DateTime LastAccessTime, LastAccessTimeUtc, LastWriteTime, LastWriteTimeUtc;
		public bool Exists;
		public string Name;
		public DirectoryInfo Directory;
		public string DirectoryName;
		public bool IsReadOnly;
		public long Length;
		/// <summary>
		/// Copies each property once, so later changes on disk are not reflected; reading fi.Length
		/// throws FileNotFoundException when the file does not exist.
		/// </summary>
		public LFileInfo( FileInfo fi ) {
			Attributes = fi.Attributes;
			CreationTime = fi.CreationTime;
			CreationTimeUtc = fi.CreationTimeUtc;
			Extension = fi.Extension;
			FullName = fi.FullName;
			LastAccessTime = fi.LastAccessTime;
			LastAccessTimeUtc = fi.LastAccessTimeUtc;
			LastWriteTime = fi.LastWriteTime;
			LastWriteTimeUtc = fi.LastWriteTimeUtc;
			Exists = fi.Exists;
			Name = fi.Name;
			Directory = fi.Directory;
			DirectoryName = fi.DirectoryName;
			Length = fi.Length;
			IsReadOnly = fi.IsReadOnly;
		}
		/// <summary>
		/// Copies the values, but the Directory field refers to the same DirectoryInfo object as
		/// lfi.
		/// </summary>
		public LFileInfo( LFileInfo lfi ) {
			Attributes = lfi.Attributes;
			CreationTime = lfi.CreationTime;
			CreationTimeUtc = lfi.CreationTimeUtc;
			Extension = lfi.Extension;
			FullName = lfi.FullName;
			LastAccessTime = lfi.LastAccessTime;
			LastAccessTimeUtc = lfi.LastAccessTimeUtc;
			LastWriteTime = lfi.LastWriteTime;
			LastWriteTimeUtc = lfi.LastWriteTimeUtc;
			Exists = lfi.Exists;
			Name = lfi.Name;
			Directory = lfi.Directory;
			DirectoryName = lfi.DirectoryName;
			Length = lfi.Length;
			IsReadOnly = lfi.IsReadOnly;
		}
		/// <summary>
		/// Sets only these seven fields; the Utc times, Extension, Directory, DirectoryName, Exists
		/// and IsReadOnly keep their default values.
		/// </summary>
		public LFileInfo( FileAttributes attr, DateTime lat, DateTime lwt, 
			DateTime cte, long length, string name, string fullname ) {
			Attributes = attr;
			LastAccessTime = lat;
			LastWriteTime = lwt;
			CreationTime = cte;
			Length = length;
			Name = name;
			FullName = fullname;
		}

	}
	//目录信息结构体
	public class LDirectoryInfo {
		public FileAttributes Attributes;
		public DateTime CreationTime, CreationTimeUtc;
		public string Extension, FullName;
		public DateTime LastAccessTime, LastAccessTimeUtc, LastWriteTime, LastWriteTimeUtc;
		public bool Exists;
		public string Name;
		public DirectoryInfo Parent, Root;
		public LDirectoryInfo( DirectoryInfo di ) {
			Attributes = di.Attributes;
			CreationTime = di.CreationTime;
			CreationTimeUtc = di.CreationTimeUtc;
			Extension = di.Extension;
			FullName = di.FullName;
			LastAccessTime = di.LastAccessTime;
			LastAccessTimeUtc = di.LastAccessTimeUtc;
			LastWriteTime = di.LastWriteTime;
			LastWriteTimeUtc = di.LastWriteTimeUtc;
			Exists = di.Exists;
			Name = di.Name;
			Parent = di.Parent;
			Root = di.Root;
		}
		/// <summary>
		/// The Parent and Root fields refer to the same DirectoryInfo objects as ldi.
		/// </summary>
		public LDirectoryInfo( LDirectoryInfo ldi ) {
			Attributes = ldi.Attributes;
			CreationTime = ldi.CreationTime;
			CreationTimeUtc = ldi.CreationTimeUtc;
			Extension = ldi.Extension;
			FullName = ldi.FullName;
			LastAccessTime = ldi.LastAccessTime;
			LastAccessTimeUtc = ldi.LastAccessTimeUtc;
			LastWriteTime = ldi.LastWriteTime;
			LastWriteTimeUtc = ldi.LastWriteTimeUtc;
			Exists = ldi.Exists;
			Name = ldi.Name;
			Parent = ldi.Parent;
			Root = ldi.Root;
		}
		/// <summary>
		/// Sets only these six fields; the Utc times, Extension, Exists, Parent and Root keep their
		/// default values.
		/// </summary>
		public LDirectoryInfo( FileAttributes attr, DateTime lat, DateTime lwt, DateTime cte,
			string name, string fullname ) {
			Attributes = attr;
			LastAccessTime = lat;
			LastWriteTime = lwt;
			CreationTime = cte;
			Name = name;
			FullName = fullname;
		}
	}
	//驱动器信息结构体
	public class LDriveInfo {
		public DriveType DriveType;
		public string Name;
		public DirectoryInfo RootDirectory;
		public long AvailableFreeSpace;
		public string DriveFormat;
		public bool IsReady;
		public long TotalSize;
		public long TotalFreeSpace;
		public string VolumeLabel;

		//构造函数
		public LDriveInfo( string name, string volume, string format, DriveType dt, bool ready,
			DirectoryInfo rootdir, long afs, long ts, long tfs ) {
			Name = name;
			VolumeLabel = volume;
			DriveFormat = format;
			DriveType = dt;
			IsReady = ready;
			RootDirectory = rootdir;
			AvailableFreeSpace = afs;
			TotalSize = ts;
			TotalFreeSpace = tfs;
		}
		// 构造函数
		public LDriveInfo( DriveInfo di ) {
			Name = di.Name;
			DriveType = di.DriveType;
			RootDirectory = di.RootDirectory;
			if( di.DriveType == DriveType.Fixed && di.IsReady == true ) {
				AvailableFreeSpace = di.AvailableFreeSpace;
				DriveFormat = di.DriveFormat;
				IsReady = true;
				TotalFreeSpace = di.TotalFreeSpace;
				TotalSize = di.TotalSize;
				// An unlabeled fixed drive shows the same text that DriveTypeToString gives for
				// Fixed.
				if( di.VolumeLabel != "" ) {
					VolumeLabel = di.VolumeLabel;
				} else {
					VolumeLabel = LControl_Language.strDriveType1;
				}
			} else {
				AvailableFreeSpace = 0;
				DriveFormat = "";
				IsReady = false;
				TotalFreeSpace = 0;
				TotalSize = 0;
				if( di.Name == "A:\\" ) {
					VolumeLabel = LControl_Language.strDriveType7;
				} else {
					VolumeLabel = DriveTypeToString( di.DriveType );
				}
			}
		}
		// 获得驱动器类型Tring
		public static string DriveTypeToString( DriveType type ) {
			switch( type ) {
				case DriveType.Fixed:
					return LControl_Language.strDriveType1;
				case DriveType.Removable:
					return LControl_Language.strDriveType2;
				case DriveType.CDRom:
					return LControl_Language.strDriveType3;
				case DriveType.Network:
					return LControl_Language.strDriveType4;
				case DriveType.Ram:
					return LControl_Language.strDriveType5;
				default:
					return LControl_Language.strDriveType6;
			}
		}
	}
	// LControl自定义异常 PathNotFoundException
	public class PathNotFoundException: Exception {
		public PathNotFoundException( string msg )
			: base( msg ) { }
	}
	// LControl自定义异常 GetDirsAndFilesException
	public class GetDirsAndFilesException: Exception {
		public GetDirsAndFilesException( string msg )
			: base( msg ) { }
	}
	// LControl自定义异常 GetDriveException
	public class GetDriveException: Exception {
		public GetDriveException( string msg )
			: base( msg ) {
		}
	}
	// LControl自定义异常 GetSubDirsException
	public class GetSubDirsException: Exception {
		public GetSubDirsException( string msg )
			: base( msg ) { }
	}

	/// <summary>
	/// 通配符类
	/// </summary>
	public class Wildcard {
		/// <summary>
		/// 判断目标字符串匹配串 返回值为true表示匹配
		/// </summary>
		/// <param name="str">目标字符串</param>
		/// <param name="Pattern">要匹配的通配符字符串</param>
		public static bool CompareString( string str, string Pattern ) {
			int si = 0;
			int ti = 0;
			while( si < str.Length && ti < Pattern.Length ) {
				// A run of '*' is treated as one. The next pattern character is tried at each equal
				// character in str, in order, until the rest of the pattern matches the rest of
				// str. For example, with "a.b.txt" and "*.txt", the first '.' fails and the second
				// matches.
				if( Pattern[ ti ] == '*' ) {
					// Skips past consecutive stars so that i points at the first literal or class
					// character after them.
					int i = ti + 1;
					while( i < Pattern.Length && Pattern[ i ] == '*' ) {
						i++;
					}
					if( i == Pattern.Length ) {
						// 如果目标字符串匹配到了最后一个字符串
						// 代表了目标字符串匹配
						return true;
					}
					// Each candidate position is checked recursively against the remaining
					// substrings, so a later star is matched independently.
					while( si < str.Length && !( CompareChar( str[ si ], Pattern[ i ] ) && CompareString( str.Substring( si + 1 ), Pattern.Substring( i + 1 ) ) ) ) {
						si++;
					}
					// No place in the rest of str lets the pattern match.
					return si < str.Length;
				} else {
					if( !CompareChar( str[ si++ ], Pattern[ ti++ ] ) ) {
						return false;
					}
				}
			}
			// When str runs out first, trailing stars can still match an empty remainder. Example:
			// "abc" with "abc**" reaches the end of the pattern and matches.
			while( ti < Pattern.Length && Pattern[ ti ] == '*' ) {
				ti++;
			}
			// Both strings must be fully consumed. Example: "ab" with "abc" leaves 'c' unmatched
			// and returns false.
			if( si == str.Length && ti == Pattern.Length ) 
				return true;
			return false;
		}
		/// <summary>
		/// Private, internal function
		/// </summary>
		private static bool CompareChar( char c, char cp ) {
			switch( cp ) {
				case '#':
					if( c >= '0' && c <= '9' ) {
						return true;
					} else {
						return false;
					}
				case '?':
					if( ( c >= 'a' && c <= 'z' ) ||
						( c >= 'A' && c <= 'Z' ) ) {
						return true;
					} else {
						return false;
					}
				default:
					// Compares ASCII letters ignoring case, using the fixed gap between 'a' and
					// 'A'. Example: 'a' against 'A' gives 'A' + 32 == 'a', which matches. Any
					// other character must be equal exactly.
					if( c == cp ||
						( c >= 'a' && c <= 'z' && c == cp + 'a' - 'A' ) ||
						( c >= 'A' && c <= 'Z' && cp == c + 'a' - 'A' ) )
						return true;
					else
						return false;

			}
		}
		public Wildcard() { }
	}

	// LControl事件的参数
	public class FileDoubleClickArgs: EventArgs {
		// private fields
		private LFileInfo _fi;

		// public properties
		public LFileInfo fi {
			get { return _fi; }
		}

		// public constructors
		public FileDoubleClickArgs( LFileInfo info ) {
			_fi = info;
		}
	}

	// DriveView项目使用的结构
	public class TreeNodeTag {
		public string FullPath;
		public NodeKind Kind;
		public bool Refreshed;
		public TreeNodeTag( string path, NodeKind kind, bool refreshed ) {
			FullPath = path;
			Kind = kind;
			Refreshed = refreshed;
		}
	}

	public class FolderBrowserEventArgs: EventArgs {
		// private fields
		private string _Path;
		public string Path {
			get { return _Path; }
		}
		// 构造函数
		public FolderBrowserEventArgs( string path ) {
			_Path = path;
		}
	}

	// Public Path Structures

	// 路径结点
	public class LPathNode {
		// private fields
		private string _Value;
		private string _FullPath;

		//public properties
		public string Value {
			get { return _Value; }
		}
		public string FullPath {
			get { return _FullPath; }
		}

		//public constructor
		public LPathNode( string value, string fullpath ) {
			_Value = value;
			if( fullpath[ fullpath.Length - 1 ] == ':' ) {
				_FullPath = fullpath + "\\";
			} else {
				_FullPath = fullpath;
			}
		}
	}
	// 路径
	public class LPath {
		//private fields
		private string _Path = "";
		/// <summary>
		/// Holds LPathNode objects in order from the root; Length, Equals and IsParent all work on
		/// this list.
		/// </summary>
		private ArrayList _Nodes = new ArrayList();// 字符串数组 为了和C++区分  这里的Nodes成员实际上是指ValueNodes

		public LPath( string path ) {
			Path = path;
		}
		public int Length {
			get { return _Nodes.Count; }
		}
		public string Path {
			get { return _Path; }
			// Rebuilds the nodes and _Path from the value. A null value throws at value[0].
			set {
				// 当给Path赋值的时候 就对整条路径string进行分析了
				// 分析路径 解析
				// 字符串数组 为了和C++区分  这里的Nodes成员实际上是指ValueNodes
				if( value != "" ) {
					// 分析每部分
					if( value[ 0 ] == '/' ) {
						// Internet
						// 清空结点数组 重新分析
						char[] separator = new char[] { '/' };
						_Nodes.Clear();
						// A path starting with '/' always gets a leading node with an empty Value
						// and the full path "/". Example: "/x/y" gives the nodes "", "x" (/x) and
						// "y" (/x/y), and _Path becomes "/x/y".
						_Nodes.Add( new LPathNode( "", "/" ) );
						string[] strs = value.Split( separator, StringSplitOptions.RemoveEmptyEntries );
						if( strs.Length == 0 ) {
							_Path = "/";
							return;
						}
						_Path = "";
						foreach( string str in strs ) {
							// 用字符串数组 初始化项
							_Nodes.Add( new LPathNode( str, _Path += "/" + str ) );
						}
					} else {
						// 清空结点数组 重新分析
						char[] separator = new char[] { '\\', '/' };
						// Splits on both separators and drops empty pieces. Example: "C:\Windows\"
						// gives the nodes "C:" (C:\) and "Windows" (C:\Windows), and _Path becomes
						// "C:\Windows".
						string[] strs = value.Split( separator, StringSplitOptions.RemoveEmptyEntries );
						_Nodes.Clear();
						_Path = "";
						foreach( string str in strs ) {
							if( _Path == "" ) {
								_Nodes.Add( new LPathNode( str, _Path = str ) );
							} else {
								_Nodes.Add( new LPathNode( str, _Path += "\\" + str ) );
							}
						}
						// A bare drive such as "C:" becomes "C:\", matching the full path of its
						// node.
						if( _Path != "" && _Path[ _Path.Length - 1 ] == ':' )
							_Path += "\\";
					}
				} else {
					_Nodes.Clear();
					_Path = "";
				}
			}
		}
		/// <summary>
		/// Returns a new array on each call, but it holds the same LPathNode objects as the
		/// internal list.
		/// </summary>
		public LPathNode[] Nodes {
			get {
				LPathNode[] nodes = new LPathNode[ _Nodes.Count ];
				int i = 0;
				foreach( LPathNode path in _Nodes ) {
					nodes[ i++ ] = path;
				}
				return nodes;
			}
		}

		public static bool operator ==( LPath p1, LPath p2 ) {
			// p1 must not be null, since the call goes through p1.Equals.
			return p1.Equals( p2 );
		}
		public static bool operator !=( LPath p1, LPath p2 ) {
			return !p1.Equals( p2 );
		}
		public override bool Equals( Object obj ) {
			// Compares only the node Values, ignoring case and ignoring FullPath, so "C:\Windows"
			// equals "c:/windows". A null obj throws at GetType.
			if( obj.GetType() != typeof( LPath ) ) return false;
			LPath p = ( LPath ) obj;
			if( _Nodes.Count != p._Nodes.Count ) return false;
			int i;
			for( i = 0; i < _Nodes.Count; i++ ) {
				if( string.Compare( ( ( LPathNode ) _Nodes[ i ] ).Value, ( ( LPathNode ) p._Nodes[ i ] ).Value, true ) != 0 ) {
					return false;
				}
			}
			return true;
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		// 判断某路径是否比自己长并且是被自己包含的
		public bool IsParent( LPath path ) {
			// True only if path is strictly longer and begins with every node of this path,
			// ignoring case. Example: "C:\A" is a parent of "C:\A\B" but not of itself. A path
			// with no nodes is a parent of any non-empty path.
			if( path.Length <= Length ) return false;
			int i = 0;
			foreach( LPathNode node in _Nodes ) {
				if( string.Compare( node.Value, ( ( LPathNode ) path._Nodes[ i++ ] ).Value, true ) != 0 ) {
					return false;
				}
			}
			return true;
		}
		// 向上更新一个层级
		public bool Upward() {
			// Removes the last node and takes _Path from the new last node's FullPath. Example:
			// "C:\Windows" becomes "C:\", and "/x" becomes "/". Returns false only when there are
			// no nodes left to remove.
			if( _Nodes.Count == 0 ) return false;
			_Nodes.RemoveAt( _Nodes.Count - 1 );
			if( _Nodes.Count == 0 ) {
				_Path = "";
			} else {
				_Path = ( ( LPathNode ) _Nodes[ _Nodes.Count - 1 ] ).FullPath;
			}
			return true;
		}

	}
}
