/*
 * Marks a class with a fixed expiry date and, by reflection on a Type, tells whether that date has
 * passed.
 */
using System;
using System.Reflection;
using System.Globalization;

namespace LanveNix.VS
{
	[AttributeUsage(AttributeTargets.Class)]
	class ExpirationDateAttribute : Attribute
	{
		private DateTime date;
		
		public ExpirationDateAttribute(string date)
		{
			// ParseExact with the invariant culture accepts only the day.month.four-digit-year
			// form and throws FormatException otherwise.
			this.date = DateTime.ParseExact(date, "dd.MM.yyyy", CultureInfo.InvariantCulture);
		}

		public DateTime Date { get{return this.date;}}

		/// <summary>
		/// Compares against local time; the parsed date falls at midnight, so the whole named day
		/// already counts as expired.
		/// </summary>
		public bool IsExpired { get{return DateTime.Now >= this.Date;}}


		/// <summary>
		/// A type without the attribute is never expired, and GetExpiredDate returns
		/// DateTime.MinValue for it.
		/// </summary>
		public static bool GetIsExpired(Type type)
		{
			ExpirationDateAttribute attr = GetEvaluationDateAttribute(type);
			if(attr != null)
				return attr.IsExpired;
			else
				return false;
		}

		public static DateTime GetExpiredDate(Type type)
		{
			ExpirationDateAttribute attr = GetEvaluationDateAttribute(type);
			if(attr != null)
				return attr.Date;
			else
				return DateTime.MinValue;
		}

		public static ExpirationDateAttribute GetEvaluationDateAttribute(Type type)
		{
			Throw.IsNull(type, "type");
			ExpirationDateAttribute attr = (ExpirationDateAttribute) Attribute.GetCustomAttribute(type, typeof(ExpirationDateAttribute));

			if(attr != null)
				return attr;
			else
				return null;
		}
	}
}
