using System;
using System.Collections;

namespace LanveNix.VS
{
	/// <summary>
	/// Options for finding localization resources.
	/// </summary>
	public class FindOptions : Hashtable
	{
		#region Public Fields
		/// <summary>
		/// Represents the default options.
		/// </summary>
		public static readonly FindOptions Default = new FindOptions(true, true, true);
		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="FindOptions"/> class.
		/// </summary>
		/// <param name="ignoreAttr">A value indicating whether to ignore attribute when searching for localization resources.</param>
		/// <param name="ignoreConst">A value indicating whether to ignore constant fields when searching for localization 
		/// resources.</param>
		/// <param name="ignoreInitComp">A value indicating whether to ignore initialize component method when searching for 
		/// localization resources.</param>
		public FindOptions(bool ignoreAttr, bool ignoreConst, bool ignoreInitComp)
		{
			// The keys are distinct, so Add never meets a duplicate. Insertion order does not
			// matter in a Hashtable, and the parameter order matches FindDialog.Options.
			Add(InitializeComponent, ignoreInitComp);
			Add(Constants, ignoreConst);
			Add(Attributes, ignoreAttr);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FindOptions"/> class.
		/// </summary>
		/// <param name="options">options to store.</param>
		public FindOptions(IDictionary options)
			: base(options)
		{
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets a value indicating whether to ignore the InitializeComponent method when scanning for
		/// localization resources.
		/// </summary>
		public bool IgnoreInitializeComponent
		{
			get
			{
				// A missing key reads as null, which Convert.ToBoolean turns into false. String
				// values such as "True" from a dictionary passed to the second constructor also
				// convert.
				return Convert.ToBoolean(this[InitializeComponent]);
			}
			set
			{
				this[InitializeComponent] = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indication whether to ignore const fileds when scannig for localization resources.
		/// </summary>
		public bool IgnoreConstants
		{
			get
			{
				return Convert.ToBoolean(this[Constants]);
			}
			set
			{
				this[Constants] = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to ignore attributes when scanning for localization resources.
		/// </summary>
		public bool IgnoreAttributes
		{
			get
			{
				return Convert.ToBoolean(this[Attributes]);
			}
			set
			{
				this[Attributes] = value;
			}
		}
		#endregion

		#region Private Fields
		/// <summary>
		/// These names are the stored dictionary keys. Renaming them changes what a dictionary
		/// passed to the second constructor must contain.
		/// </summary>
		private const string InitializeComponent = "IgnoreInitializeComponent";
		private const string Constants = "IgnoreConstants";
		private const string Attributes = "IgnoreAttributes";
		#endregion
	}
}
