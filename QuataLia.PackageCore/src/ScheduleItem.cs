/*
 * Holds one schedule entry: a begin and an end DateTime, flags saying whether the date part and
 * the time part were given, four media lists, a scrolling text and screen-layout strings. The
 * constructors fill the DateTimes from the current hour, from given DateTime values, or by parsing
 * date and time text. The string properties turn the DateTimes back into text and show
 * placeholders or empty strings when a flag is unset. ToString joins the date and time text, and
 * CompareTo orders items by that joined text rather than by the DateTime values.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace QuataLia.PackageCore
{
    public sealed class ScheduleItem : IComparable
    {
        #region Members

        /// <summary>
        /// The is_*Enabled flags are stored apart from the m_vid/m_pic/m_top/m_bot flags below, and
        /// no constructor sets them, so they start false.
        /// </summary>
        private bool m_IsvidEnabled;
        private bool m_IspicEnabled;
        private bool m_IstopEnabled;
        private bool m_IsbotEnabled;

        /// <summary>
        /// Each constructor sets this to a fresh GUID string, so two items built separately never
        /// share an Id unless it is set by hand.
        /// </summary>
        private String m_Id;

        /// <summary>
        /// These flags decide whether the date and time getters show the DateTimes or placeholders;
        /// the DateTimes below always hold some value either way.
        /// </summary>
        private bool m_IsDateAssigned;
        private bool m_IsTimeAssigned;

        private DateTime m_BeginDateTime;
        private DateTime m_EndDateTime;

        /// <summary>
        /// Backs both MediaCollection and VidMediaCollection, so those two properties read and
        /// replace one and the same list.
        /// </summary>
        private List<MediaItem> m_MediaCollection;
        private ScrollingText m_ScrollingText;

        private String encoding;
        private string m_ScreenMode;
        private string m_ScreenScale;
        private string m_Zones;

        private List<MediaItem> m_PicMediaCollection;
        private List<MediaItem> m_TopMediaCollection;
        private List<MediaItem> m_BotMediaCollection;

        /// <summary>
        /// Public fields that bVid, bPic, bTop and bBot wrap; code can change them directly as well
        /// as through the properties.
        /// </summary>
        public bool m_vid = false;
        public bool m_pic = false;
        public bool m_top = false;
        public bool m_bot = false;
        #endregion

        /// <summary>
        /// Stored separately from m_IsDateAssigned and m_IsTimeAssigned; setting one pair does not
        /// change the other.
        /// </summary>
        private bool m_checkDate;
        private bool m_checkTime;

        public bool CheckDate
        {
            get { return m_checkDate; }
            set { m_checkDate = value; }
        }

        public bool CheckTime
        {
            get { return m_checkTime; }
            set { m_checkTime = value; }
        }

        #region Properties

        public bool is_vidEnabled
        {
            get { return m_IsvidEnabled; }
            set { this.m_IsvidEnabled = value; }
        }
        public bool is_picEnabled
        {
            get { return m_IspicEnabled; }
            set { this.m_IspicEnabled = value; }
        }
        public bool is_topEnabled
        {
            get { return m_IstopEnabled; }
            set { this.m_IstopEnabled = value; }
        }
        public bool is_botEnabled
        {
            get { return m_IsbotEnabled; }
            set { this.m_IsbotEnabled = value; }
        }
        public String Encoding
        {
            get { return encoding; }
            set { encoding = value; }
        }
        public String Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public List<MediaItem> MediaCollection
        {
            get
            {
                return m_MediaCollection;
            }
            set
            {
                m_MediaCollection = value;
            }
        }

        /// <summary>
        /// Same field as MediaCollection: assigning a list here also replaces what MediaCollection
        /// returns.
        /// </summary>
        public List<MediaItem> VidMediaCollection
        {
            get
            {
                return m_MediaCollection;
            }
            set
            {
                m_MediaCollection = value;
            }
        }

        public List<MediaItem> PicMediaCollection
        {
            get
            {
                return m_PicMediaCollection;
            }
            set
            {
                m_PicMediaCollection = value;
            }
        }
        public List<MediaItem> TopMediaCollection
        {
            get
            {
                return m_TopMediaCollection;
            }
            set
            {
                m_TopMediaCollection = value;
            }
        }
        public List<MediaItem> BotMediaCollection
        {
            get
            {
                return m_BotMediaCollection;
            }
            set
            {
                m_BotMediaCollection = value;
            }
        }

        public bool bVid
        {
            set { m_vid = value; }
            get { return m_vid;}
        }

        public bool bPic
        {
            set { m_pic = value; }
            get { return m_pic; }
        }

        public bool bTop
        {
            set { m_top = value; }
            get { return m_top; }
        }

        public bool bBot
        {
            set { m_bot = value; }
            get { return m_bot; }
        }

        public ScrollingText ScrollingText
        {
            get
            {
                return m_ScrollingText;
            }
            set
            {
                m_ScrollingText = value;
            }
        }

        public bool IsDateAssigned
        {
            get
            {
                return m_IsDateAssigned;
            }
            set
            {
                m_IsDateAssigned = value;
            }
        }

        public bool IsTimeAssigned
        {
            get
            {
                return m_IsTimeAssigned;
            }
            set
            {
                m_IsTimeAssigned = value;
            }
        }

        public DateTime BeginDateTime
        {
            get
            {
                return m_BeginDateTime;
            }
            set
            {
                m_BeginDateTime = value;
            }
        }

        public DateTime EndDateTime
        {
            get
            {
                return m_EndDateTime;
            }
            set
            {
                m_EndDateTime = value;
            }
        }

        /// <summary>
        /// Reads as "yyyy-MM-dd -&gt; yyyy-MM-dd" when a date is assigned, otherwise as the
        /// "----/--/--" placeholder.
        /// </summary>
        public string DateString
        {
            get
            {
                if (m_IsDateAssigned)
                    return m_BeginDateTime.ToString("yyyy'-'MM'-'dd") + " -> "
                    + m_EndDateTime.ToString("yyyy'-'MM'-'dd");
                return "----/--/--";
            }

            set
            {
                // A null or empty value leaves every field unchanged.
                if (string.IsNullOrEmpty(value)) return;
                // The placeholder only clears the flag; the stored DateTimes keep their values.
                if (value == "----/--/--")
                {
                    m_IsDateAssigned = false;
                    return;
                }
                // Spaces are removed first, so "a/b/c -> d/e/f" becomes "a/b/c->d/e/f" and then
                // splits into six parts on "->" and "/".
                string src = value.Replace(" ", "");
                string[] splitedDate = src.Split(new string[] { "->", "/" }
                    , StringSplitOptions.RemoveEmptyEntries);
                // Any other number of parts, or any part that is not an integer, leaves the item
                // unchanged.
                if (splitedDate != null && splitedDate.Length == 6)
                {
                    int YearBegin = 2000;
                    int MonthBegin = 1;
                    int DayBegin = 1;
                    int YearEnd = 2000;
                    int MonthEnd = 1;
                    int DayEnd = 1;

                    bool isBeginDateProper = int.TryParse(splitedDate[0], out YearBegin)
                        && int.TryParse(splitedDate[1], out MonthBegin)
                        && int.TryParse(splitedDate[2], out DayBegin);
                    bool isEndDateProper = int.TryParse(splitedDate[3], out YearEnd)
                        && int.TryParse(splitedDate[4], out MonthEnd)
                        && int.TryParse(splitedDate[5], out DayEnd);

                    if (isBeginDateProper && isEndDateProper)
                    {
                        // Only the date is replaced: hour and minute come from the existing values
                        // and seconds become zero. A day or month out of range makes the DateTime
                        // constructor throw ArgumentOutOfRangeException.
                        m_BeginDateTime = new DateTime(YearBegin, MonthBegin, DayBegin, m_BeginDateTime.Hour, m_BeginDateTime.Minute, 0);
                        m_EndDateTime = new DateTime(YearEnd, MonthEnd, DayEnd, m_EndDateTime.Hour, m_EndDateTime.Minute, 0);
                        m_IsDateAssigned = true;
                    }
                }


            }
        }

        /// <summary>
        /// Gives the date in "yyyy-MM-dd" form, which the string-based constructor can read back
        /// in; empty when no date is assigned.
        /// </summary>
        public string BeginDateString
        {
            get
            {
                if (m_IsDateAssigned)
                    return m_BeginDateTime.ToString("yyyy'-'MM'-'dd");
                return string.Empty;
            }
        }

        public string EndDateString
        {
            get
            {
                if (m_IsDateAssigned)
                    return m_EndDateTime.ToString("yyyy'-'MM'-'dd");
                return string.Empty;
            }
        }

        /// <summary>
        /// Read-only. Uses "HH : mm" with spaces, in 24-hour form; the string-based constructor
        /// removes those spaces before splitting on ':'.
        /// </summary>
        public string TimeString
        {
            get
            {
                if (m_IsTimeAssigned)
                    return m_BeginDateTime.ToString("HH : mm") + " -> " +
                        m_EndDateTime.ToString("HH : mm");
                return "-- : --";
            }
        }

        public string BeginTimeString
        {
            get
            {
                if (m_IsTimeAssigned)
                    return m_BeginDateTime.ToString("HH : mm");
                return string.Empty;
            }
        }

        public string EndTimeString
        {
            get
            {
                if (m_IsTimeAssigned)
                    return m_EndDateTime.ToString("HH : mm");
                return string.Empty;
            }
        }

        public string ScreenMode
        {
            set
            {
                m_ScreenMode = value;
            }
            get
            {
                return m_ScreenMode;
            }
        }
        public string ScreenScale
        {
            set
            {
                m_ScreenScale = value;
            }
            get
            {
                return m_ScreenScale;
            }
        }
        public string Zones
        {
            get
            {
                return m_Zones;
            }
            set
            {
                m_Zones = value;
            }
        }
        #endregion

        #region Initialization

        /// <summary>
        /// Builds an unscheduled item: both flags false, the span set to the current whole hour,
        /// the vid flag on and the other three area flags off.
        /// </summary>
        public ScheduleItem()
        {
            m_Id = Guid.NewGuid().ToString();

            m_IsDateAssigned = false;
            m_IsTimeAssigned = false;

            DateTime Now = DateTime.Now;
            int BeginYear = Now.Year;
            int BeginMonth = Now.Month;
            int BeginDay = Now.Day;
            int BeginHour = Now.Hour;
            int BeginMi = 00;

            // The end parts come from the time one hour later, so the end can fall on another day.
            // At 23:40 on a month's last day, begin is that day at 23:00 and end is the next
            // month's first day at 00:00.
            int EndYear = Now.AddHours(1).Year;
            int EndMonth = Now.AddHours(1).Month;
            int EndDay = Now.AddHours(1).Day;
            int EndHour = Now.AddHours(1).Hour;
            int EndMi = 00;

            m_BeginDateTime = new DateTime(BeginYear,BeginMonth,BeginDay,BeginHour,BeginMi,00);
            m_EndDateTime = new DateTime(EndYear, EndMonth, EndDay, EndHour, EndMi, 00);

            m_MediaCollection = new List<MediaItem>();
            m_PicMediaCollection = new List<MediaItem>();
            m_TopMediaCollection = new List<MediaItem>();
            m_BotMediaCollection = new List<MediaItem>();

            m_ScrollingText = new ScrollingText();

            // Default layout strings; only this constructor sets them, so the other two leave
            // ScreenMode, ScreenScale and Zones null.
            m_ScreenMode = "100";
            m_ScreenScale = "1";
            m_Zones = "1";

            m_vid = true;
            m_pic = false;
            m_top = false;
            m_bot = false;
        }

        /// <summary>
        /// Takes the flags and DateTimes as given, with no check that begin precedes end. It leaves
        /// the layout strings null and all four b* flags false.
        /// </summary>
        public ScheduleItem
            (bool isDateAssigned, bool isTimeAssigned, DateTime beginDateTime, DateTime endDateTime)
        {
            m_Id = Guid.NewGuid().ToString();

            m_IsDateAssigned = isDateAssigned;
            m_IsTimeAssigned = isTimeAssigned;

            m_BeginDateTime = beginDateTime;
            m_EndDateTime = endDateTime;

            m_MediaCollection = new List<MediaItem>();
            m_PicMediaCollection = new List<MediaItem>();
            m_TopMediaCollection = new List<MediaItem>();
            m_BotMediaCollection = new List<MediaItem>();

            m_ScrollingText = new ScrollingText();
        }

        /// <summary>
        /// Parses dates as "yyyy-MM-dd" and times as "HH:mm". Any part that is missing or
        /// unreadable clears its flag and falls back to the same current-hour defaults as the
        /// parameterless constructor.
        /// </summary>
        public ScheduleItem(String beginDate, String endDate, String beginTime, String endTime)
        {
            m_Id = Guid.NewGuid().ToString();

            // A date or time counts as given only when both its begin and end strings are
            // non-empty.
            m_IsDateAssigned = (!String.IsNullOrEmpty(beginDate) && !String.IsNullOrEmpty(endDate));
            m_IsTimeAssigned = (!String.IsNullOrEmpty(beginTime) && !String.IsNullOrEmpty(endTime));

            DateTime Now = DateTime.Now;
            int BeginYear = Now.Year;
            int BeginMonth = Now.Month;
            int BeginDay = Now.Day;
            int BeginHour = Now.Hour;
            int BeginMi = 00;

            int EndYear = Now.AddHours(1).Year;
            int EndMonth = Now.AddHours(1).Month;
            int EndDay = Now.AddHours(1).Day;
            int EndHour = Now.AddHours(1).Hour;
            int EndMi = 00;

            if (m_IsDateAssigned)
            {
                // An input with other than three '-'-separated parts goes to the else branch;
                // there no TryParse has run, so the current-date defaults are still in place.
                String[] splitedBeginDate = beginDate.Split('-');
                String[] splitedEndDate = endDate.Split('-');

                if (splitedBeginDate != null && splitedEndDate != null
                    && splitedBeginDate.Length == 3 && splitedEndDate.Length == 3)
                {
                    // A failed TryParse leaves 0 in its variable, so every date part goes back to
                    // its default.
                    if (!Int32.TryParse(splitedBeginDate[0], out BeginYear)
                        || !Int32.TryParse(splitedBeginDate[1], out BeginMonth)
                        || !Int32.TryParse(splitedBeginDate[2], out BeginDay)
                        || !Int32.TryParse(splitedEndDate[0], out EndYear)
                        || !Int32.TryParse(splitedEndDate[1], out EndMonth)
                        || !Int32.TryParse(splitedEndDate[2], out EndDay))
                    {
                        m_IsDateAssigned = false;
                        BeginYear = Now.Year;
                        BeginMonth = Now.Month;
                        BeginDay = Now.Day;
                        EndYear = Now.AddHours(1).Year;
                        EndMonth = Now.AddHours(1).Month;
                        EndDay = Now.AddHours(1).Day;
                    }
                }
                else
                {
                    m_IsDateAssigned = false;
                }
            }

            if (m_IsTimeAssigned)
            {
                // Spaces are removed before splitting, so "08 : 30" from BeginTimeString reads as
                // hour 8 and minute 30.
                String tempTime = beginTime.Replace(" ", "");
                String[] splitedBeginTime = tempTime.Split(':');
                tempTime = endTime.Replace(" ", "");
                String[] splitedEndTime = tempTime.Split(':');

                if (splitedBeginTime != null && splitedEndTime != null
                    && splitedBeginTime.Length == 2 && splitedEndTime.Length == 2)
                {
                    // As with the dates, a failed parse resets every time part to the current hour
                    // and minute zero, not just the part that failed.
                    if (!Int32.TryParse(splitedBeginTime[0], out BeginHour)
                        || !Int32.TryParse(splitedBeginTime[1], out BeginMi)
                        || !Int32.TryParse(splitedEndTime[0], out EndHour)
                        || !Int32.TryParse(splitedEndTime[1], out EndMi))
                    {
                        m_IsTimeAssigned = false;
                        BeginHour = Now.Hour;
                        BeginMi = 00;
                        EndHour = Now.AddHours(1).Hour;
                        EndMi = 00;
                    }
                }
                else
                {
                    m_IsTimeAssigned = false;
                }
            }

            // Parsed values are not range-checked: a month of 13 or a minute of 75 makes the
            // DateTime constructor throw ArgumentOutOfRangeException.
            m_BeginDateTime = new DateTime(BeginYear, BeginMonth, BeginDay, BeginHour, BeginMi, 00);
            m_EndDateTime = new DateTime(EndYear, EndMonth, EndDay, EndHour, EndMi, 00);

            m_MediaCollection = new List<MediaItem>();
            m_PicMediaCollection = new List<MediaItem>();
            m_TopMediaCollection = new List<MediaItem>();
            m_BotMediaCollection = new List<MediaItem>();

            m_ScrollingText = new ScrollingText();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The date text comes first, so sorting by this string groups items by date and then by
        /// time.
        /// </summary>
        public override string ToString()
        {
            return DateString + " " + TimeString;
        }

        /// <summary>
        /// Items are ordered by comparing their ToString text. Assigned dates read "yyyy-MM-dd", so
        /// same-length text sorts in calendar order.
        /// </summary>
        public int CompareTo(Object obj)
        {
            // Any object that is not exactly a ScheduleItem sorts after this item.
            if (obj.GetType() != typeof(ScheduleItem))
            {
                return -1;
            }
            return this.ToString().CompareTo(obj.ToString());
        }
        #endregion
    }
}
