// Part of the stand-in for Visual Studio (see Program.cs): the DTE over a folder. The folder is the
// solution, each subfolder holding a .csproj or a .vbproj is a project, and the files and folders
// on disk are its items. Each class below is the target of ComObject proxies for the EnvDTE
// interfaces named beside it, and holds only the members that the add-in calls.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using EnvDTE;

namespace VsHost
{
	/// <summary>DTE; the Windows collection.</summary>
	public class Dte
	{
		public const string OutputKind = "{34E76E81-EE4A-11D0-AE2E-00A0C90FFFC3}";
		public const string TaskListKind = "{4A9B7E51-AA16-11D0-A8C5-00A0C921A4D2}";
		public const string SolutionExplorerKind = "{3AE79031-E1BC-11D0-8F78-00A0C9110057}";

		private readonly string folder;
		private readonly Hashtable items = new Hashtable();
		private readonly ArrayList selection = new ArrayList();
		private readonly Form mainForm = new Form();
		public readonly OutputPanes Output = new OutputPanes();
		public readonly HierarchyNode Hierarchy = new HierarchyNode("");

		/// <summary>
		/// A null folder means that no solution is open.
		/// </summary>
		public Dte(string folder, params string[] selected)
		{
			this.folder = folder == null ? null : Path.GetFullPath(folder);
			if (folder != null)
			{
				HierarchyNode solution = Hierarchy.Add(SolutionName);
				foreach (string dir in ProjectFolders())
					Mirror(solution.Add(Path.GetFileName(dir)), dir);
			}
			foreach (string path in selected)
				selection.Add(ComObject.Make<SelectedItem>(new Selection(this, Path.GetFullPath(path))));
		}

		public DTE Proxy { get { return ComObject.Make<DTE>(this); } }
		public string SolutionName { get { return Path.GetFileName(folder); } }

		public Solution Solution { get { return ComObject.Make<Solution>(new SolutionNode(this)); } }
		public SelectedItems SelectedItems { get { return ComObject.Make<SelectedItems>(new Collection(selection)); } }
		public Window MainWindow { get { return ComObject.Make<Window>(new WindowNode(mainForm.Handle, null, null)); } }
		public Windows Windows { get { return ComObject.Make<Windows>(this); } }

		public Window Item(object kind)
		{
			switch (Convert.ToString(kind).ToUpper())
			{
				case OutputKind: return ComObject.Make<Window>(new WindowNode(IntPtr.Zero, ComObject.Make<OutputWindow>(Output), null));
				case TaskListKind: return ComObject.Make<Window>(new WindowNode(IntPtr.Zero, ComObject.Make<TaskList>(new TaskListNode()), null));
				case SolutionExplorerKind: return ComObject.Make<Window>(new WindowNode(IntPtr.Zero, ComObject.Make<UIHierarchy>(Hierarchy), null));
			}
			throw new ArgumentException("No window of kind " + kind);
		}

		public string[] ProjectFolders()
		{
			return Array.FindAll(Directory.GetDirectories(folder), delegate(string d) { return Directory.GetFiles(d, "*.csproj").Length > 0 || IsVbProject(d); });
		}

		/// <summary>
		/// Whether the folder is a project that holds a .vbproj.
		/// </summary>
		public static bool IsVbProject(string dir)
		{
			return Directory.GetFiles(dir, "*.vbproj").Length > 0;
		}

		/// <summary>
		/// One item object per path, so an item's editor state is the same wherever it is reached.
		/// </summary>
		public ItemNode ItemAt(string path)
		{
			if (!items.ContainsKey(path))
				items[path] = new ItemNode(this, path);
			return (ItemNode)items[path];
		}

		/// <summary>
		/// The paths of a folder's items: its files but project files, then its subfolders.
		/// </summary>
		private static ArrayList Entries(string dir)
		{
			ArrayList entries = new ArrayList();
			foreach (string f in Directory.GetFiles(dir))
				if (Path.GetExtension(f) != ".csproj" && Path.GetExtension(f) != ".vbproj")
					entries.Add(f);
			entries.AddRange(Directory.GetDirectories(dir));
			return entries;
		}

		public ProjectItems ItemsOf(string dir)
		{
			ArrayList list = new ArrayList();
			foreach (string path in Entries(dir))
				list.Add(ComObject.Make<ProjectItem>(ItemAt(path)));
			return ComObject.Make<ProjectItems>(new Collection(list));
		}

		private void Mirror(HierarchyNode node, string dir)
		{
			foreach (string path in Entries(dir))
				if (Directory.Exists(path))
					Mirror(node.Add(Path.GetFileName(path)), path);
				else
					node.Add(Path.GetFileName(path));
		}
	}

	/// <summary>Projects, ProjectItems, SelectedItems: a list counted and walked.</summary>
	public class Collection
	{
		private readonly ArrayList list;
		public Collection(ArrayList list) { this.list = list; }
		public int Count { get { return list.Count; } }
		public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
	}

	/// <summary>Properties: one named value; Item fails for any other name.</summary>
	public class PropertyBag
	{
		private readonly string name;
		private readonly object value;

		public PropertyBag(string name, object value) { this.name = name; this.value = value; }

		public Property Item(object index)
		{
			if (!name.Equals(index))
				throw new ArgumentException("No property " + index);
			return ComObject.Make<Property>(new PropertyValue(value));
		}
	}

	/// <summary>Property.</summary>
	public class PropertyValue
	{
		private readonly object value;
		public PropertyValue(object value) { this.value = value; }
		public object Value { get { return value; } }
	}

	/// <summary>Solution.</summary>
	public class SolutionNode
	{
		private readonly Dte dte;
		public SolutionNode(Dte dte) { this.dte = dte; }

		public bool IsOpen { get { return dte.SolutionName != null; } }

		public Properties Properties { get { return ComObject.Make<Properties>(new PropertyBag("Name", dte.SolutionName)); } }

		public Projects Projects
		{
			get
			{
				ArrayList list = new ArrayList();
				foreach (string dir in dte.ProjectFolders())
					list.Add(ComObject.Make<Project>(new ProjectNode(dte, dir)));
				return ComObject.Make<Projects>(new Collection(list));
			}
		}
	}

	/// <summary>Project.</summary>
	public class ProjectNode
	{
		private readonly Dte dte;
		private readonly string dir;
		public ProjectNode(Dte dte, string dir) { this.dte = dte; this.dir = dir; }

		public string Name { get { return Path.GetFileName(dir); } }
		public ProjectItems ProjectItems { get { return dte.ItemsOf(dir); } }
	}

	/// <summary>SelectedItem: a project folder gives Project, anything else ProjectItem.</summary>
	public class Selection
	{
		private readonly Dte dte;
		private readonly string path;
		public Selection(Dte dte, string path) { this.dte = dte; this.path = path; }

		private bool IsProject { get { return Array.IndexOf(dte.ProjectFolders(), path) >= 0; } }
		public Project Project { get { return IsProject ? ComObject.Make<Project>(new ProjectNode(dte, path)) : null; } }
		public ProjectItem ProjectItem { get { return IsProject ? null : ComObject.Make<ProjectItem>(dte.ItemAt(path)); } }
	}

	/// <summary>ProjectItem: a physical file or folder, which can be open in an editor.</summary>
	public class ItemNode
	{
		private readonly Dte dte;
		private readonly string path;
		private DocumentNode document;
		private bool saved = true;

		public ItemNode(Dte dte, string path) { this.dte = dte; this.path = path; }

		private bool IsFolder { get { return Directory.Exists(path); } }
		public string Name { get { return Path.GetFileName(path); } }
		public string Kind { get { return IsFolder ? Constants.vsProjectItemKindPhysicalFolder : Constants.vsProjectItemKindPhysicalFile; } }
		public ProjectItems ProjectItems { get { return IsFolder ? dte.ItemsOf(path) : null; } }
		public Project SubProject { get { return null; } }
		public bool Saved { get { return saved; } }
		public string get_FileNames(short index) { return path; }
		public Properties Properties { get { return ComObject.Make<Properties>(new PropertyBag("FullPath", path)); } }
		public Document Document { get { return document == null ? null : ComObject.Make<Document>(document); } }
		public bool get_IsOpen(string viewKind) { return document != null; }

		public Window Open(string viewKind)
		{
			if (document == null)
				document = new DocumentNode(File.ReadAllText(path));
			return ComObject.Make<Window>(new WindowNode(IntPtr.Zero, null, this));
		}

		/// <summary>
		/// Opens the item with text typed in its editor and not saved.
		/// </summary>
		public void Edit(string text)
		{
			document = new DocumentNode(text);
			saved = false;
		}

		public void Close()
		{
			document = null;
			saved = true;
		}
	}

	/// <summary>Document, TextDocument, TextPoint and EditPoint over one editor text.</summary>
	public class DocumentNode
	{
		private readonly string text;
		public DocumentNode(string text) { this.text = text; }

		public object Object(string modelKind) { return ComObject.Make<TextDocument>(this); }
		public TextPoint StartPoint { get { return ComObject.Make<TextPoint>(this); } }
		public TextPoint EndPoint { get { return ComObject.Make<TextPoint>(this); } }
		public EditPoint CreateEditPoint(TextPoint point) { return ComObject.Make<EditPoint>(this); }
		public string GetText(object pointOrCount) { return text; }
	}

	/// <summary>Window: the main window, a tool window, or an item's editor.</summary>
	public class WindowNode
	{
		private readonly IntPtr handle;
		private readonly object content;
		private readonly ItemNode item;

		public WindowNode(IntPtr handle, object content, ItemNode item)
		{
			this.handle = handle;
			this.content = content;
			this.item = item;
		}

		public IntPtr HWnd { get { return handle; } }
		public object Object { get { return content; } }
		public Document Document { get { return item.Document; } }
		public void Activate() { }
		public void Close(vsSaveChanges save) { item.Close(); }
	}

	/// <summary>TaskList.</summary>
	public class TaskListNode
	{
		public Window Parent { get { return ComObject.Make<Window>(new WindowNode(IntPtr.Zero, null, null)); } }
	}

	/// <summary>OutputWindow and its OutputWindowPanes.</summary>
	public class OutputPanes
	{
		public readonly Hashtable Panes = new Hashtable();

		public OutputWindowPanes OutputWindowPanes { get { return ComObject.Make<OutputWindowPanes>(this); } }

		public OutputWindowPane Item(object name)
		{
			if (!Panes.ContainsKey(name))
				throw new ArgumentException("No output pane " + name);
			return ComObject.Make<OutputWindowPane>(Panes[name]);
		}

		public OutputWindowPane Add(string name)
		{
			Panes[name] = new OutputPane();
			return Item(name);
		}

		/// <summary>
		/// What all the panes show.
		/// </summary>
		public string Text
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (OutputPane pane in Panes.Values)
					sb.Append(pane.Text);
				return sb.ToString();
			}
		}
	}

	/// <summary>OutputWindowPane; a task item is shown as its text.</summary>
	public class OutputPane
	{
		private readonly StringBuilder text = new StringBuilder();
		public string Text { get { return text.ToString(); } }
		public void OutputString(string s) { text.Append(s); }
		public void Clear() { text.Length = 0; }
		public void ForceItemsToTaskList() { }
		public void OutputTaskItemString(string s, vsTaskPriority priority, string subCategory, vsTaskIcon icon, string fileName, int line, string description, bool force) { text.Append(s); }
	}

	/// <summary>UIHierarchy, UIHierarchyItem and UIHierarchyItems: Solution Explorer's tree.</summary>
	public class HierarchyNode
	{
		private readonly ArrayList children = new ArrayList();
		private readonly string name;
		private bool expanded = true;

		public HierarchyNode(string name) { this.name = name; }

		public HierarchyNode Add(string childName)
		{
			HierarchyNode child = new HierarchyNode(childName);
			children.Add(child);
			return child;
		}

		public ArrayList Children { get { return children; } }
		public string Name { get { return name; } }
		public bool Expanded { get { return expanded; } set { expanded = value; } }
		public int Count { get { return children.Count; } }
		public UIHierarchyItems UIHierarchyItems { get { return ComObject.Make<UIHierarchyItems>(this); } }

		public IEnumerator GetEnumerator()
		{
			ArrayList list = new ArrayList();
			foreach (HierarchyNode child in children)
				list.Add(ComObject.Make<UIHierarchyItem>(child));
			return list.GetEnumerator();
		}
	}
}
