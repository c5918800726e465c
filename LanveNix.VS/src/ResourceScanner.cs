using System.ComponentModel;
using System.Collections;

namespace LanveNix.VS
{
	/// <summary>
	/// Summary description for ResourceScanner.
	/// </summary>
	public abstract class ResourceScanner
	{
        /// <summary>
        /// Null object returned when no real scanner fits, so callers need no null checks.
        /// </summary>
        private sealed class NullScanner : ResourceScanner
        {
            public override StringLiteralCollection GetResources()
            {
                return StringLiteralCollection.Empty;
            }
        }

		/// <summary>
		/// Scanner which returns StringLiteralCollection.Empty.
		/// Use it as default resource scanner.
		/// </summary>
        public static readonly ResourceScanner Null = new NullScanner();
		
		// Event handling.
		private ProcessFileEventHandler fileProcessing;
		private FileProcessedEventHandler fileProcessed;

		/// <summary>
		/// Events sent before processing file.
		/// </summary>
		public event ProcessFileEventHandler FileProcessing
		{
			// Handler add and remove are synchronized on the instance.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add{ fileProcessing += value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove{ fileProcessing -= value; }
		}

		/// <summary>
		/// Event sent after each file was processed.
		/// </summary>
		public event FileProcessedEventHandler FileProcessed
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add{ fileProcessed += value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove{ fileProcessed -= value; }
		}

		/// <summary>
		/// Special options used for processing.
		/// </summary>
		protected IDictionary options = FindOptions.Default;

		public IDictionary Options
		{
			get{ return options; }
			set
			{
				// Null is ignored, so options never becomes null through this setter.
				if(value != null)
					options = value;
			}
		}

		/// <summary>
		/// Name for the scanner.
		/// </summary>
		public virtual string Name	{ get{ return string.Empty; } }

		/// <summary>
		/// Returns found resources.
		/// </summary>
		/// <returns></returns>
		public abstract StringLiteralCollection GetResources();

		#region Event firing

		/// <summary>
		/// Call to fire FileProcessing event.
		/// </summary>
		protected bool OnFileProcessing(string file)
		{
			// Without subscribers every file is processed.
			if(fileProcessing != null)
			{
				CancelEventArgs args = new CancelEventArgs(false);
				fileProcessing(file, args);

				// True means go on with the file; any handler setting Cancel skips it.
				return !args.Cancel;
			}
			else return true;
		}

		/// <summary>
		/// Call to fire FileProcessed event.
		/// </summary>
		/// <param name="file"></param>
		/// <param name="strings"></param>
		/// <param name="errors"></param>
		protected void OnFileProcessed(string file, StringLiteralCollection strings, ErrorCollection errors)
		{
			if(fileProcessed != null)
				fileProcessed(file, strings, errors);
		}

		#endregion
	}
}
