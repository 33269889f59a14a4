/*
 * Checks the working-time sums and offsets of CMqWrkHrs on a default calendar plus exception
 * dates, and its text for seconds. The expected numbers fit a working day of 9:00 to 17:00, Monday
 * to Friday, 8 hours a day.
 */
using System;
using MqWrkHrs;
using Xunit;

namespace Tests
{
    public class MqWrkHrsTests
    {
        private readonly CMqWrkHrs _wrkHrs = new CMqWrkHrs();

        [Fact]
        public void CalculateWorkingTime_WholeWeekPartOfADayAndAnExceptionDate()
        {
            var calendar = new CMqWrkCalendar();
            // 2026-12-07 is a Monday and 12-12 a Saturday, so five whole weekdays of 8 hours give
            // 40.
            Assert.Equal(40, _wrkHrs.CalculateWorkingTime(new DateTime(2026, 12, 7), new DateTime(2026, 12, 12), calendar));
            Assert.Equal(5.5, _wrkHrs.CalculateWorkingTime(new DateTime(2026, 12, 7, 10, 0, 0), new DateTime(2026, 12, 7, 15, 30, 0), calendar));

            calendar.AddExceptionDate(2026, 12, 9);
            Assert.Equal(32, _wrkHrs.CalculateWorkingTime(new DateTime(2026, 12, 7), new DateTime(2026, 12, 12), calendar));
            // The exception falls on the day after the whole week.
            Assert.Equal(40, _wrkHrs.CalculateWorkingTime(new DateTime(2026, 12, 2), new DateTime(2026, 12, 9, 12, 0, 0), calendar));
        }

        [Fact]
        public void CalculateWorkingTime_ExceptionDatesForEveryYearAcrossTheNewYear()
        {
            var calendar = new CMqWrkCalendar();
            calendar.AddExceptionDate(MqSDate.ALL_YEARS, 12, 25);
            calendar.AddExceptionDate(MqSDate.ALL_YEARS, 1, 1);

            // December 2026 has 23 weekdays, less Friday the 25th, and January 1 to 14 has 10,
            // less Friday the 1st: 31 days of 8 hours give 248.
            Assert.Equal(248, _wrkHrs.CalculateWorkingTime(new DateTime(2026, 12, 1), new DateTime(2027, 1, 15), calendar));
            // The same calendar later, and again: 2028-12-25 is a Monday.
            Assert.Equal(56, _wrkHrs.CalculateWorkingTime(new DateTime(2028, 12, 20), new DateTime(2028, 12, 30), calendar));
            Assert.Equal(56, _wrkHrs.CalculateWorkingTime(new DateTime(2028, 12, 20), new DateTime(2028, 12, 30), calendar));
        }

        [Fact]
        public void AddWorkingHours_ForwardOverAWeekendBackwardAndOverAnExceptionDate()
        {
            var calendar = new CMqWrkCalendar();
            // From Friday 16:00, one hour is left that day and two more run to Monday 11:00.
            Assert.Equal(new DateTime(2026, 12, 14, 11, 0, 0), _wrkHrs.AddWorkingHours(new DateTime(2026, 12, 11, 16, 0, 0), 3, calendar));
            // Going back from Tuesday 12:00, three hours reach 9:00 and seven more lead to Monday
            // 10:00.
            Assert.Equal(new DateTime(2026, 12, 7, 10, 0, 0), _wrkHrs.AddWorkingHours(new DateTime(2026, 12, 8, 12, 0, 0), -10, calendar));
            Assert.Equal(new DateTime(2026, 12, 8, 12, 0, 0), _wrkHrs.AddWorkingHours(new DateTime(2026, 12, 8, 12, 0, 0), 0, calendar));

            calendar.AddExceptionDate(2026, 12, 8);
            // A calculation over the exception date leaves it an exception.
            Assert.Equal(72, _wrkHrs.CalculateWorkingTime(new DateTime(2026, 12, 7), new DateTime(2026, 12, 19), calendar));
            // One Monday hour runs to 17:00, Tuesday the 8th is skipped, and two Wednesday hours
            // end at 11:00.
            Assert.Equal(new DateTime(2026, 12, 9, 11, 0, 0), _wrkHrs.AddWorkingHours(new DateTime(2026, 12, 7, 16, 0, 0), 3, calendar));
        }

        [Fact]
        public void TimeString_FormatsSecondsAsHoursAndMinutes()
        {
            int lngSeconds = 3725;
            // 3725 seconds are 1 hour, 2 minutes and 5 seconds: the seconds are dropped, the
            // minutes take two digits and the hours no padding.
            Assert.Equal("1:02", _wrkHrs.TimeString_Renamed(ref lngSeconds));
            lngSeconds = 36000;
            Assert.Equal("10:00", _wrkHrs.TimeString_Renamed(ref lngSeconds));
        }
    }
}
