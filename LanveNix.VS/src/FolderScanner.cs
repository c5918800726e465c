/*
 * Collects string literals from the files in a folder that match a search pattern, optionally
 * descending into subfolders, by handing each file to a FileScanner with the same options.
 * Exclusion patterns are resolved to file names in each folder before that folder's files are
 * scanned.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Specialized;

using LanveNix;

namespace LanveNix.VS
{
	public class FolderScanner : ResourceScanner
	{
		private string folderName;
		private string searchPattern;
		private StringCollection excludes;
		private bool recursive;

		public FolderScanner(string folderName, string searchPattern, bool recursive, IDictionary options, params string[] excludes)
		{
			this.folderName = folderName;
			this.searchPattern = searchPattern;
			this.recursive = recursive; 
			this.options = options;
			this.excludes = new StringCollection();
			if(excludes !=null) 
				this.excludes.AddRange(excludes);
		}

		public StringCollection Excludes { get{return this.excludes;}}
		public bool Recursive { get{return this.recursive;}}
		public string SearchPattern { get{return this.searchPattern;}}
		public string FolderName { get{return this.folderName;}}

		public override string Name { get{return String.Format("folder {0}", this.folderName);}}

		public override StringLiteralCollection GetResources()
		{
			return GetResourcesFromFolder(folderName);
		}

		/// <summary>
		/// Excludes are matched by bare file name within the current folder only, so each pattern
		/// is evaluated again in every subfolder; the local Hashtable just collapses duplicate
		/// names.
		/// </summary>
		private StringLiteralCollection GetResourcesFromFolder(string folder)
		{
			Hashtable excludes = new Hashtable();	
			
			foreach(string e in this.excludes)
			{
				string[] files = Directory.GetFiles(folder, e);
				foreach(string file in files)
				{
					string fname = Path.GetFileName(file);
					if(!excludes.ContainsKey(fname))
						excludes.Add(fname, null);
				}
			}

			StringLiteralCollection strings = new StringLiteralCollection();
			string[] fnames = Directory.GetFiles(folder, searchPattern);
			foreach(string fName in fnames)
			{				
				// OnFileProcessing is raised for every matched file, excluded or not, and
				// FileScanner raises it again for each file it scans.
				bool process = OnFileProcessing(fName);
				bool exclude = excludes.ContainsKey(Path.GetFileName(fName));

				if(!exclude)
				{
					if(process)
					{
						FileScanner scaner = new FileScanner(fName, this.options);
						strings.AddRange(scaner.GetResources());
					}
				}
			}
			// Subfolders are scanned depth first, after the current folder's files, and their
			// strings are appended in that order.
			if(recursive)
			{
				string[] folders = Directory.GetDirectories(folder);
				foreach(string fldName in folders)
					strings.AddRange(GetResourcesFromFolder(fldName));
			}
			return strings;
		}
	}
}
