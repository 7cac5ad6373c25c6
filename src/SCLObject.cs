/*
 * Holds one handler per SCL edition, keyed by the Version enum's integer value, and passes each
 * tree-building, read, write, save and lookup call to the handler that m_currentVersion selects.
 * readSCLData sets that selection and then reads, so later calls reach the handler that holds the
 * loaded data. filePath must be set before reading, writing, saving or building output paths.
 * Output paths sit under the executable's folder and are named after the source file with known
 * SCL extensions removed.
 */
namespace SCLToPWSConvert
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using SIL.FieldWorks.Common.Controls;

	/// <summary>
	/// IEC61850 SCL File Object
	/// </summary>
	public class SCLObject
	{
		#region enum definition
 
		public enum Version
		{
			SCL_1_4,
			SCL_2_0
		}
		#endregion

		#region singleton

		/// <summary>
		/// volatile keeps the double-checked read in Instance from seeing the reference before
		/// construction has finished.
		/// </summary>
		private static volatile SCLObject m_instance = null;
		private static object m_syncRoot = new Object();

		public static SCLObject Instance
		{
			get
			{ 
				if (m_instance == null)	
				{
					lock (m_syncRoot) 
					{
						// The second check stops two threads that both passed the first check from
						// each creating an instance.
						if (m_instance == null)	
						{
							m_instance = new SCLObject();
						}
					}
				}

				return m_instance;
			}
		}
		#endregion 

		#region member variables

		private Dictionary<int, IEC61850SCLInterface> m_SCLItems = new Dictionary<int, IEC61850SCLInterface>();
		private IEC61850DetailsEdition edition = new IEC61850DetailsEdition();
		/// <summary>
		/// Defaults to 0, which is (int)Version.SCL_1_4, so the 1.4 handler serves calls made
		/// before readSCLData.
		/// </summary>
		private int m_currentVersion;
		private string	m_fileFullPath;
		#endregion

		/// <summary>
		/// private constructor
		/// </summary>
		private SCLObject()
		{
			// Both editions are registered once, here, and reused for the life of the singleton.
			SCL_1_4Ed sclEd1 = new SCL_1_4Ed();
			m_SCLItems.Add( (int)Version.SCL_1_4,	sclEd1);

			SCL_2_0Ed sclEd2 = new SCL_2_0Ed();
			m_SCLItems.Add( (int)Version.SCL_2_0,	sclEd2);
		}
		
		/// <summary>
		/// destructor
		/// </summary>
		~SCLObject()
		{ 
		}
 
		/// <summary>
		/// exit application
		/// </summary>
		public static void ExitInstance()
		{
		}

		#region property

		public string filePath
		{
			get { return m_fileFullPath; }
			set { m_fileFullPath = value; }
		}

		/// <summary>
		/// Any int is accepted, and a value that is not a dictionary key makes every forwarding
		/// call throw KeyNotFoundException.
		/// </summary>
		public int version
		{
			get { return m_currentVersion; }
			set { m_currentVersion = value; }
		}
		#endregion

		public TreeNode headerTreeView()
		{
			return m_SCLItems[m_currentVersion].headerTreeView();
		}

		public TreeNode communicationTreeView()
		{
			return m_SCLItems[m_currentVersion].communicationTreeView();
		}

		public List<TreeNode> iedTreeView()
		{
			return m_SCLItems[m_currentVersion].iedTreeView();
		}

		public void readSCLData(Version version)
		{
			// The selection is stored before reading so that later calls go to the same handler.
			m_currentVersion = (int) version;
			m_SCLItems[m_currentVersion].readSCLData(m_fileFullPath);
		}

		public void setTriStateTreeView(TriStateTreeView treeView)
		{
			m_SCLItems[m_currentVersion].m_treeView = treeView;
		}

		public IEC61850SCLInterface getScl()
		{
			return m_SCLItems[m_currentVersion];
		}

		public bool writeSCL(SCLToPWSConvert.DataPointList datapoint)
		{
			// A null from getSCL makes this return false without writing anything.
			if (m_SCLItems[m_currentVersion].getSCL() == null)
			{
				return false;
			}

			// The path is copied into the handler before writing, and getOutputFolderPath reads
			// this handler field.
			m_SCLItems[m_currentVersion].m_filePath = m_fileFullPath;
			m_SCLItems[m_currentVersion].writeSCL(datapoint);
			return true;
		}

		/// <summary>
		/// get Excel file Path and Name
		/// </summary>
		public string excelPathName()
		{
			string path = Application.ExecutablePath;
			// Keeping the trailing separator lets the file name be appended directly. Example: exe
			// C:\app\conv.exe and file D:\data\sub1.scd give folder c:\app\sub1, created if
			// missing, then c:\app\sub1\sub1.xls.
			int len = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
			path = path.Substring(0, len + 1);
			int len2 = m_fileFullPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
			path = path + m_fileFullPath.Substring(len2 + 1, m_fileFullPath.Length - (len2 + 1));
			// Each Replace works on the whole lowercased path and removes the extension wherever
			// it appears, so the exe folder part is lowercased too, and Sub1.SCD becomes sub1.
			path = path.ToLower().Replace(".scd", "");
			path = path.ToLower().Replace(".sed", "");
			path = path.ToLower().Replace(".ssd", "");
			path = path.ToLower().Replace(".xml", "");
			path = path.ToLower().Replace(".icd", "");
			path = path.ToLower().Replace(".cid", "");
			System.IO.DirectoryInfo folder = new System.IO.DirectoryInfo(path);
			if (! folder.Exists)
			{
				folder.Create();
			}

			// Substring from len2 keeps the leading separator, so it joins the new folder and the
			// file name, lowercased like the folder so an upper-case extension is matched below.
			path = path + m_fileFullPath.Substring(len2, m_fileFullPath.Length - (len2)).ToLower();
			// The first extension found, in the order scd, sed, ssd, xml, cid, is the one
			// replaced. Any other name falls to the icd replacement, which leaves the path
			// unchanged when .icd is absent.
			if (path.IndexOf(".scd") != -1)
			{
				path = path.ToLower().Replace(".scd", ".xls");
			}
			else if (path.IndexOf(".sed") != -1)
			{
				path = path.ToLower().Replace(".sed", ".xls");
			}
			else if (path.IndexOf(".ssd") != -1)
			{
				path = path.ToLower().Replace(".ssd", ".xls");
			}
			else if (path.IndexOf(".xml") != -1)
			{
				path = path.ToLower().Replace(".xml", ".xls");
			}
			else if (path.IndexOf(".cid") != -1)
			{
				path = path.ToLower().Replace(".cid", ".xls");
			}
			else
			{
				path = path.ToLower().Replace(".icd", ".xls");
			}

			return path;
		}

		public object[] DATypeToEnumVal(string id)
		{
			return m_SCLItems[m_currentVersion].DATypeToEnumVal(id);
		}

		public object LNodeType_DOTypeTotDOType(string type)
		{
			return m_SCLItems[m_currentVersion].LNodeType_DOTypeTotDOType(type);
		}

		public void PropertyValueChanged(PropertyValueChangedEventArgs e, TreeNode selectTN)
		{
			m_SCLItems[m_currentVersion].PropertyValueChanged(e, selectTN);
		}

		/// <summary>
		/// Save
		/// </summary>
		public void DoSave()
		{
			// A null path returns without saving.
			if (m_fileFullPath == null)
			{
				return;
			}

			m_SCLItems[m_currentVersion].Serialize(m_fileFullPath);
		}

		/// <summary>
		/// SaveAs
		/// </summary>
		public void DoSaveAs(string fileName)
		{
			// A null name returns without saving.
			if (fileName == null)
			{
				return;
			}

			m_SCLItems[m_currentVersion].Serialize(fileName);
		}

		public string UpdateRevision()
		{
			return m_SCLItems[m_currentVersion].UpdateRevision();
		}

		public string UpdateVersion()
		{
			return m_SCLItems[m_currentVersion].UpdateVersion();
		}

		public string getOutputFolderPath()
		{
			string path = Application.ExecutablePath;
			int len = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
			path = path.Substring(0, len + 1);
			string filePath = m_SCLItems[m_currentVersion].m_filePath;
			int len2 = filePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1;
			// Builds the same folder name as excelPathName, without a trailing separator and
			// without creating it, but from the handler's path. Example: exe C:\app\conv.exe and
			// handler path D:\x\Sub1.scd give c:\app\sub1.
			return (path + filePath.Substring(len2, filePath.Length- len2)).ToLower().Replace(".scd", "")
								.ToLower().Replace(".sed", "")
								.ToLower().Replace(".ssd", "")
								.ToLower().Replace(".xml", "")
								.ToLower().Replace(".icd", "")
								.ToLower().Replace(".cid", "");
		}

		public void clear()
		{
			// Only the currently selected edition's handler is given null, and the other handler
			// keeps its data.
			m_SCLItems[m_currentVersion].setSCL(null);
		}
	} 
}
