/*
 * Holds one set of schedule settings as plain read-write properties with no checks or logic: an
 * automatic flag, frequency, day, date and time values, three integer indexes and three label
 * strings.
 */
namespace Velbeza.Shared
{
    public class ScheduleOptions
    {
        private bool automatic;
        private string frequency;
        private string day;
        /// <summary>
        /// Date starts at 1 for objects built with the parameterless constructor.
        /// </summary>
        private int date = 1;
        private string time;
        private int frequencyIndex;
        private int dayIndex;
        private int timeIndex;
        private string labelFrequency;
        private string labelDay;
        private string labelTime;

        /// <summary>
        /// Leaves every string null, the indexes 0, Automatic false and Date 1.
        /// </summary>
        public ScheduleOptions()
        {
        }

        /// <summary>
        /// Fills only the five value settings; the indexes stay 0 and the labels stay null until
        /// set through their properties.
        /// </summary>
        public ScheduleOptions(bool automatic, string frequency, string day,
        int date, string time)
        {
            this.automatic = automatic;
            this.frequency = frequency;
            this.day = day;
            this.date = date;
            this.time = time;
        }

        public bool Automatic
        {
            get { return this.automatic; }
            set { this.automatic = value; }
        }

        /// <summary>
        /// Values are stored as given; nothing ties Frequency, Day or Date to one another or to the
        /// indexes.
        /// </summary>
        public string Frequency
        {
            get { return this.frequency; }
            set { this.frequency = value; }
        }

        public string Day
        {
            get { return this.day; }
            set { this.day = value; }
        }

        public int Date
        {
            get { return this.date; }
            set { this.date = value; }
        }

        public string Time
        {
            get { return this.time; }
            set { this.time = value; }
        }

        public int FrequencyIndex
        {
            get { return this.frequencyIndex; }
            set { this.frequencyIndex = value; }
        }

        public int DayIndex
        {
            get { return this.dayIndex; }
            set { this.dayIndex = value; }
        }

        public int TimeIndex
        {
            get { return this.timeIndex; }
            set { this.timeIndex = value; }
        }

        public string LabelFrequency
        {
            get { return this.labelFrequency; }
            set { this.labelFrequency = value; }
        }

        public string LabelDay
        {
            get { return this.labelDay; }
            set { this.labelDay = value; }
        }

        public string LabelTime
        {
            get { return this.labelTime; }
            set { this.labelTime = value; }
        }
    }
}
