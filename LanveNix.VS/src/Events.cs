/*
 * Declares the callback signatures for a file's parse results and for a cancellable notice sent
 * before a file is processed.
 */
using System.ComponentModel;

namespace LanveNix.VS
{
	public delegate void FileProcessedEventHandler(string file, StringLiteralCollection strs, ErrorCollection errors);

	public delegate void ProcessFileEventHandler(string file, CancelEventArgs args);	
}
