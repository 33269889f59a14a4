/*
 * Value types for the calendar. A working day has one start-to-end window and caches its length in
 * hours. An exception date has Year 0 to mean every year, plus a separate in-range mark.
 */
using System;

namespace MqWrkHrs
{
	public struct MqWorkingDay
	{
		private DateTime m_dtStartTime0;
		private DateTime m_dtEndTime0;
		public bool IsWorking;
		/// <summary>
		/// A value of 0 means "not computed yet"; both setters reset it so the next TotalWorkingHrs
		/// call recomputes it.
		/// </summary>
		private double m_dblTotalWorkingHrs;
		/// <summary>
		/// Example: 9:00 to 17:00 gives 8. On a copied struct the cached value is stored only in
		/// the copy.
		/// </summary>
		public double TotalWorkingHrs()
		{
			if (m_dblTotalWorkingHrs == 0.0)
				m_dblTotalWorkingHrs = m_dtEndTime0.Subtract(m_dtStartTime0).TotalHours;
			return m_dblTotalWorkingHrs;
		}

		public DateTime StartTime0
		{
			get
			{
				return m_dtStartTime0;
			}
			set
			{
				m_dtStartTime0 = value;
				m_dblTotalWorkingHrs = 0.0;
			}
		}

		public DateTime EndTime0
		{
			get
			{
				return m_dtEndTime0;
			}
			set
			{
				m_dtEndTime0 = value;
				m_dblTotalWorkingHrs = 0.0;
			}
		}
	}
	
	public struct MqSDate
	{
		public int Year;
		public int Month;
		public int Day;

		private bool m_blnIsInDateRange;
		public bool IsInDateRange()
		{
			return m_blnIsInDateRange;
		}

		public void SetInDateRange(bool blnIsInDateRange)
		{
			m_blnIsInDateRange = blnIsInDateRange;
		}

		/// <summary>
		/// A Year equal to this recurs every year; ToDateTime substitutes a caller-supplied year
		/// for it.
		/// </summary>
		public const int ALL_YEARS = 0;

		//The in-range mark is no part of the date
		public override bool Equals(object objDate)
		{
			return objDate is MqSDate sdtDate && sdtDate.Year == Year && sdtDate.Month == Month && sdtDate.Day == Day;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(Year, Month, Day);
		}

		/// <summary>
		/// Drops dtDate's time of day, then compares this date, placed in dtDate's year when it has
		/// no year, against that midnight.
		/// </summary>
		public int CompareTo(DateTime dtDate)
		{
			DateTime dt1 = ToDateTime(dtDate.Year);
			dtDate = dtDate.Subtract(dtDate.TimeOfDay);

			return dt1.CompareTo(dtDate);
		}

		public DateTime ToDateTime(int intDefaultYear)
		{
			int intYear = Year;
			if (Year == ALL_YEARS)
				intYear = intDefaultYear;
			return new DateTime(intYear, Month, Day);
		}

		public MqSDate(int intYear, int intMonth, int intDay)
		{
			// Clears the in-range mark so that every field is assigned before the three date parts
			// are set.
			this = new MqSDate();
			Year = intYear;
			Month = intMonth;
			Day = intDay;
		}
	}
}
