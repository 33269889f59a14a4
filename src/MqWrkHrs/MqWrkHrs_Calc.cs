/*
 * Computes working hours between two moments, and moves a moment forward or back by a number of
 * working hours, using a CMqWrkCalendar's daily windows and exception dates. CalculateWorkingTime
 * counts whole weeks at the calendar's weekly total minus exception hours, then walks the leftover
 * days one at a time through GetWrkTimeOnDay. AddWorkingHours walks forward or backward day by day
 * with the same helper. The calendar is changed along the way: year-less exceptions gain dated
 * copies that stay, and in-range marks are set.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace MqWrkHrs
{
	public class CMqWrkHrs
	{
		/// <summary>
		/// Example with the default calendar and no exceptions: from Monday 9:00 to the Wednesday
		/// 16 days later at 12:00 gives 2 whole weeks (80 hours). The leftover Monday 9–17, Tuesday
		/// 9–17 and Wednesday 9–12 add 19, for 99 in total.
		/// </summary>
		public double CalculateWorkingTime(DateTime dtBeginDate, DateTime dtEndDate, CMqWrkCalendar objWrkCalendar)
		{
			ResolveExceptionDatesInDateRange(dtBeginDate, dtEndDate, objWrkCalendar);
			DateTime dtLastDate = default(DateTime);
			double dblWrkHrs = CalcWrkTime_WholeWeeks(dtBeginDate, dtEndDate, ref dtLastDate, objWrkCalendar);
			dblWrkHrs += CalcWrkTime_WithDays(dtLastDate, dtEndDate, objWrkCalendar);
			return dblWrkHrs;
		}

		/// <summary>
		/// Turns seconds into "H:MM" with the seconds dropped and the hours not wrapped; 3725 gives
		/// hours 1, minutes 62 − 60 = 2, and so "1:02".
		/// </summary>
		public object TimeString_Renamed(ref int lngSeconds)
		{
			int lngHrs, lngMins;
			int lngSecs = lngSeconds;

			lngHrs = lngSecs / 3600;

			lngMins = (lngSecs / 60) - (lngHrs * 60);
			lngSecs = Conversion.Int(lngSecs % 60);
			if (lngSecs == 60)
			{
				lngMins += 1;
				lngSecs = 0;
			}
			if (lngMins == 60)
			{
				lngMins = 0;
				lngHrs += 1;
			}

			return (lngMins >= 10) ? Conversions.ToString(lngHrs) + ":" + Conversions.ToString(lngMins) : Conversions.ToString(lngHrs) + ":0" + Conversions.ToString(lngMins);

		}

		//------------------------
		private double CalcWrkTime_WholeWeeks(DateTime dtBeginDate, DateTime dtEndDate, ref DateTime dtLastDate, CMqWrkCalendar objWrkCalendar)
		{
			double dblWrkHrs = default(double);

			//How Many Weeks are there? Calc Whole working Weeks
			int lngWeeks = GetValidWeeksInDateRange(dtBeginDate, dtEndDate, ref dtLastDate);

			//That may include some Exception dates
			dblWrkHrs = GetExceptionHoursInDateRange(dtBeginDate, dtLastDate, objWrkCalendar);

			//Add Remaining Weeks into time & SubtractExceptionHours
			dblWrkHrs = lngWeeks * objWrkCalendar.TotalWorkingHrsPerWeek() - dblWrkHrs;

			return dblWrkHrs;
		}

		private void ResolveExceptionDatesInDateRange(DateTime dtBeginDate, DateTime dtEndDate, CMqWrkCalendar objWrkCalendar)
		{
			// The loop limit is read again each pass while dated copies are appended; those copies
			// have a year, so they are never expanded again.
			int[] arrYearRange = GetYearsArrayInDateRange(dtBeginDate, dtEndDate);
			//If the exceptionDate is for no particular year, then 
			//add it to Exception array once for each year of the range; it stays for other ranges
			for (var intLoop = 0; intLoop <= objWrkCalendar.Exceptions().Length - 1; intLoop++)
			{
				//if year not specified, we have to resolve the date for this range of years
				if (objWrkCalendar.Exceptions()[intLoop].Year == MqSDate.ALL_YEARS)
				{
					//Each of these years needs to be placed in exception array at end, unless it is there
					for (var intLoop2 = 0; intLoop2 <= arrYearRange.Length - 1; intLoop2++)
						if (Array.IndexOf(objWrkCalendar.Exceptions(), new MqSDate(arrYearRange[intLoop2], objWrkCalendar.Exceptions()[intLoop].Month, objWrkCalendar.Exceptions()[intLoop].Day)) < 0)
							objWrkCalendar.AddExceptionDate(arrYearRange[intLoop2], objWrkCalendar.Exceptions()[intLoop].Month, objWrkCalendar.Exceptions()[intLoop].Day);
				}
			}
		}

		/// <summary>
		/// Example: a range from one year to two years later gives three consecutive years; an end
		/// year before the begin year gives an empty array.
		/// </summary>
		private int[] GetYearsArrayInDateRange(DateTime dtBeginDate, DateTime dtEndDate)
		{
			int[] intYearsInRange = new int[0];
			//First count number of years spanned (prob integer), this is the array count
			//Then build array
			int intBeginYear = dtBeginDate.Year;
			int intEndYear = dtEndDate.Year;
			int intYearSpan = intEndYear - intBeginYear;
			if (intYearSpan >= 0)
			{
				intYearsInRange = new int[intYearSpan + 1];
				intYearsInRange[0] = intBeginYear;
				if (intYearSpan > 0)
				{
					for (var intLoop = 1; intLoop <= intYearSpan; intLoop++)
					{
						intBeginYear += 1;
						intYearsInRange[intLoop] = intBeginYear;
					}
				}
			}

			return intYearsInRange;
		}

		private double GetExceptionHoursInDateRange(DateTime dtBeginDate, DateTime dtEndDate, CMqWrkCalendar objWrkCalendar)
		{
			double dblExceptionHours = default(double);
			// This is the calendar's own array, so SetInDateRange below changes the stored
			// elements in place.
			MqSDate[] arrExceptions = objWrkCalendar.Exceptions();
			DateTime dtException;
			for (var intLoop = 0; intLoop <= arrExceptions.Length - 1; intLoop++)
			{
				dtException = arrExceptions[intLoop].ToDateTime(dtBeginDate.Year);
				//A year-less exception counts through its dates for each year; the last date's day is left to the days after the weeks
				if (arrExceptions[intLoop].Year != MqSDate.ALL_YEARS & dtException >= dtBeginDate & dtException < dtEndDate.Date)
				{
					//first see if he works or not, he could be out sick (not an exception date)
					MqWorkingDay SDayWork = objWrkCalendar.WorkingDays[(int)dtException.DayOfWeek];
					if (SDayWork.IsWorking)
					{
						//This is a valid exception between begin and end dates
						//At this point we need to mark this exception as valid for CalculateHrsNotWorking function
						arrExceptions[intLoop].SetInDateRange(true);
						//Later... we can sum up the hours in the exception date and keep things for us or for CalculateHrsNotWorking function
						dblExceptionHours += SDayWork.TotalWorkingHrs();
					}
					else
					{
						arrExceptions[intLoop].SetInDateRange(false);
					}
				}
				else
				{
					arrExceptions[intLoop].SetInDateRange(false);
				}
			}
			return dblExceptionHours;
		}

		private int GetValidWeeksInDateRange(DateTime dtBeginDate, DateTime dtEndDate, ref DateTime dtLastDate)
		{
			int lngWeekSpan = 0;

			//Note: This could convert Long fields to Integer overflow
			lngWeekSpan = checked((int)DateAndTime.DateDiff(DateInterval.Weekday, dtBeginDate, dtEndDate, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
			// Moves the begin moment forward by that many weeks, keeping its time of day, so the
			// day-by-day pass starts there.
			dtLastDate = DateAndTime.DateAdd(DateInterval.WeekOfYear, lngWeekSpan, dtBeginDate);

			return lngWeekSpan;
		}

		private double CalcWrkTime_WithDays(DateTime dtBeginDate, DateTime dtEndDate, CMqWrkCalendar objWrkCalendar)
		{
			double dblWorkHrs = default(double);
			DateTime dtActualBeginTime = default(DateTime);
			DateTime dtActualEndTime = default(DateTime);
			// Each pass after the first starts at midnight of the next day, so only the first day
			// uses the begin moment's time of day.
			while (DateTime.Compare(dtBeginDate, dtEndDate) < 0)
			{
				dblWorkHrs += GetWrkTimeOnDay(dtBeginDate, dtEndDate, ref dtActualBeginTime, ref dtActualEndTime, objWrkCalendar);
				//'Loop until we reach the last date or time
				dtBeginDate = dtBeginDate.Date.AddDays(1);
			}
			return dblWorkHrs;
		}

		/// <summary>
		/// The window starts at the later of the begin time and the day's start. It ends at
		/// dtEndDate when that falls on the same day before the day's end, otherwise at the day's
		/// end. Example: begin 10:30, end 15:00 the same day, 9–17 gives 4.5. A non-positive span
		/// returns 0 and leaves both ref outputs untouched.
		/// </summary>
		private double GetWrkTimeOnDay(DateTime dtBeginDate, DateTime dtEndDate, ref DateTime dtActualWrkBeginTime, ref DateTime dtActualWrkEndTime, CMqWrkCalendar objWrkCalendar)
		{
			double dblWrkHrs = default(double);
			DateTime dtActualWrkBegTime, dtActualWrkFinTime;
			MqWorkingDay SDayWork = objWrkCalendar.WorkingDays[(int)dtBeginDate.DayOfWeek];
			if (SDayWork.IsWorking & !IsException(dtBeginDate, objWrkCalendar))
			{
				if (dtBeginDate.TimeOfDay > SDayWork.StartTime0.TimeOfDay)
					dtActualWrkBegTime = dtBeginDate;
				else
					dtActualWrkBegTime = dtBeginDate.Date.Add(SDayWork.StartTime0.TimeOfDay);

				if (DateTime.Compare(dtBeginDate.Date, dtEndDate.Date) == 0 & SDayWork.EndTime0.TimeOfDay > dtEndDate.TimeOfDay)
					dtActualWrkFinTime = dtEndDate;
				else
					dtActualWrkFinTime = dtBeginDate.Date.Add(SDayWork.EndTime0.TimeOfDay);

				TimeSpan tsDifferenceInDates = dtActualWrkFinTime.TimeOfDay.Subtract(dtActualWrkBegTime.TimeOfDay);
				if (tsDifferenceInDates.TotalHours > 0)
				{
					dblWrkHrs = tsDifferenceInDates.TotalHours;
					dtActualWrkBeginTime = dtActualWrkBegTime;
					dtActualWrkEndTime = dtActualWrkFinTime;
				}
			}

			return dblWrkHrs;
		}

		/// <summary>
		/// Matches the exact date first, then the same month and day with Year ALL_YEARS.
		/// </summary>
		private bool IsException(DateTime dtDateToVerify/*'<<--comparing to exceptiondates*/, CMqWrkCalendar objWrkCalendar)
		{
			bool blnExists = default(bool);

			MqSDate sdtDate = new MqSDate(dtDateToVerify.Year, dtDateToVerify.Month, dtDateToVerify.Day);
			if (Array.IndexOf(objWrkCalendar.Exceptions(), sdtDate) >= 0)
				blnExists = true;
			if (!blnExists)
			{
				sdtDate.Year = MqSDate.ALL_YEARS; //*All years*/
				if (Array.IndexOf(objWrkCalendar.Exceptions(), sdtDate) >= 0)
					blnExists = true;
			}
			return blnExists;
		}
		//------------------------------

		public DateTime AddWorkingHours(DateTime dtBeginDate, double dblHrsToAdd, CMqWrkCalendar objWrkCalendar)
		{
			if (dblHrsToAdd > 0)
				return AddWrkHrs(dtBeginDate, dblHrsToAdd, objWrkCalendar);
			else if (dblHrsToAdd < 0)
				return SubtractWrkHrs(dtBeginDate, -dblHrsToAdd, objWrkCalendar);
			else
			{
				return dtBeginDate;
			}
		}

		/// <summary>
		/// Example with the default calendar: Friday 16:00 plus 3 hours. Friday gives 1 hour,
		/// leaving 2; the weekend gives 0; Monday 9:00 plus 2 gives 11:00.
		/// </summary>
		private DateTime AddWrkHrs(DateTime dtBeginDate, double dblHrsToAdd, CMqWrkCalendar objWrkCalendar)
		{
			DateTime dtActualWrkBeginTime = default(DateTime);
			DateTime dtActualWrkEndTime = default(DateTime);
			DateTime dtTemp = default(DateTime);
			double dblWorkHrs = default(double);
			while (dblHrsToAdd > 0)
			{
				// The end is a day later, so the window always runs to the day's end time.
				dblWorkHrs = GetWrkTimeOnDay(dtBeginDate, dtBeginDate.AddDays(1), ref dtActualWrkBeginTime, ref dtActualWrkEndTime, objWrkCalendar);
				if (dblWorkHrs >= dblHrsToAdd)
				{
					// Counted from the window's actual start, so the result falls inside that
					// day's working window.
					dtTemp = dtActualWrkBeginTime.AddHours(dblHrsToAdd);
					dblHrsToAdd = 0;
				}
				else
				{
					dblHrsToAdd -= dblWorkHrs;
					dtBeginDate = dtBeginDate.Date.AddDays(1);
				}
			}
			return dtTemp;
		}

		private DateTime SubtractWrkHrs(DateTime dtBeginDate, double dblHrsToSubtract, CMqWrkCalendar objWrkCalendar)
		{
			DateTime dtActualWrkBeginTime = default(DateTime);
			DateTime dtActualWrkEndTime = default(DateTime);
			DateTime dtTemp = default(DateTime);
			double dblWorkHrs = default(double);

			while (dblHrsToSubtract > 0)
			{
				// Midnight as the begin and the current moment as the end make the window run from
				// the day's start up to the current time.
				dblWorkHrs = GetWrkTimeOnDay(dtBeginDate.Date, dtBeginDate, ref dtActualWrkBeginTime, ref dtActualWrkEndTime, objWrkCalendar);
				if (dblWorkHrs >= dblHrsToSubtract)
				{
					// Counted back from the window's actual end, so the result falls inside that
					// day's working window.
					dtTemp = dtActualWrkEndTime.AddHours(-dblHrsToSubtract);
					dblHrsToSubtract = 0;

				}
				else
				{
					dblHrsToSubtract -= dblWorkHrs;
					// Goes to 23:59 of the previous day, so that day's window runs to its full end
					// time.
					dtBeginDate = dtBeginDate.Date.AddMinutes(-1);
				}
			}

			return dtTemp;
		}

		/// <summary>
		/// Counts the days from dtBeginDate up to dtEndDate that are neither Sunday (1) nor
		/// Saturday (7) as numbered by DatePart with Sunday first. It returns the count boxed and
		/// sets dtLastDate to the first date not counted.
		/// </summary>
		private object GetValidDaysInDateRange(DateTime dtBeginDate, DateTime dtEndDate, ref DateTime dtLastDate)
		{
			DateTime dtDate;
			int lngWeekDays = 0;
			Array dowArr = default(Array);
			int lngIndex;

			// The two values are in ascending order, as BinarySearch requires; a negative result
			// means the weekday is not a weekend day.
			dowArr = new object[] { (int)FirstDayOfWeek.Sunday, (int)FirstDayOfWeek.Saturday };
			lngWeekDays = 0;
			dtDate = dtBeginDate;
			while (DateAndTime.DateDiff(DateInterval.Day, dtDate, dtEndDate, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1) >= 1)
			{
				lngIndex = Array.BinarySearch(dowArr, DateAndTime.DatePart(DateInterval.Weekday, dtDate, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1 ));
				if (lngIndex < 0)
					lngWeekDays = checked(lngWeekDays + 1);

				dtDate = DateAndTime.DateAdd(DateInterval.Day, 1, dtDate);
			}
			dtLastDate = dtDate;

			return lngWeekDays;
		}
	}
}
