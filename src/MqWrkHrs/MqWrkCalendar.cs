/*
 * Holds a weekly schedule indexed by DayOfWeek (Sunday = 0) and a growable array of exception
 * dates. The default is Monday to Friday, 9:00 to 17:00, with the weekend off and no exceptions.
 * CMqWrkHrs reads the working days, and it both reads and appends to the exceptions.
 */
using System;

namespace MqWrkHrs
{
	public class CMqWrkCalendar
	{
		/// <summary>
		/// This is the last day index (Saturday), not a count; loops run from 0 to it inclusive.
		/// </summary>
		const short ARR_SIZE_DAYS_IN_WEEK = 6;

		MqSDate[] m_ArrExceptionDates;

		MqWorkingDay[] m_ArrWorkingDays;

		public CMqWrkCalendar()
		{
			m_ArrWorkingDays = new MqWorkingDay[7];
			//Standard 9-5
			m_ArrWorkingDays[1].IsWorking = true;
			m_ArrWorkingDays[1].StartTime0 = new DateTime(1, 1, 1, 9, 0, 0);
			m_ArrWorkingDays[1].EndTime0 = new DateTime(1, 1, 1, 17, 0, 0);

			// MqWorkingDay is a struct, so each weekday gets its own copy and can later be changed
			// on its own.
			m_ArrWorkingDays[2] = m_ArrWorkingDays[1];

			m_ArrWorkingDays[3] = m_ArrWorkingDays[1];

			m_ArrWorkingDays[4] = m_ArrWorkingDays[1];

			m_ArrWorkingDays[5] = m_ArrWorkingDays[1];

			m_ArrExceptionDates = new MqSDate[0];
		}

		/// <summary>
		/// With the default schedule this returns 5 × 8 = 40; the call on the array element keeps
		/// each day's cached total.
		/// </summary>
		public double TotalWorkingHrsPerWeek()
		{
			double dblTotalHours = default(double);
			for (DayOfWeek intDayLoop = DayOfWeek.Sunday; (int)intDayLoop <= ARR_SIZE_DAYS_IN_WEEK; intDayLoop++)
			{
				if (m_ArrWorkingDays[(int)intDayLoop].IsWorking)
					dblTotalHours += m_ArrWorkingDays[(int)intDayLoop].TotalWorkingHrs();
			}
			return dblTotalHours;
		}

		public void AddExceptionDate(int intYear, int intMonth, int intDay)
		{
			// Each add replaces the array, so an array obtained earlier from Exceptions() does not
			// show the new date.
			Array.Resize(ref m_ArrExceptionDates, m_ArrExceptionDates.Length + 1);
			m_ArrExceptionDates[m_ArrExceptionDates.Length - 1] = new MqSDate(intYear, intMonth, intDay);
		}

		public MqSDate[] Exceptions()
		{
			return m_ArrExceptionDates;
		}

		/// <summary>
		/// Returns the live array, so WorkingDays[i].StartTime0 = ... changes the calendar itself.
		/// </summary>
		public MqWorkingDay[] WorkingDays
		{
			get
			{
				return m_ArrWorkingDays;
			}
		}
	}
}
