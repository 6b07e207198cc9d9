// Stand-in for the licensing library's evaluation monitor. It records the first day of use in
// the user's application data folder and counts the calendar days since then.
using System;
using System.Globalization;
using System.IO;

namespace Infralution.Licensing
{
    class EvaluationMonitor
    {
        const string DateFormat = "yyyy-MM-dd";
        DateTime _firstUse;
        bool _invalid;

        public EvaluationMonitor(string productId)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), productId);
            string record = Path.Combine(folder, "evaluation");
            if (!File.Exists(record))
            {
                Directory.CreateDirectory(folder);
                File.WriteAllText(record, DateTime.Today.ToString(DateFormat, CultureInfo.InvariantCulture));
            }
            _invalid = !DateTime.TryParseExact(File.ReadAllText(record).Trim(), DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out _firstUse)
                || _firstUse > DateTime.Today;
        }

        /// <summary>1 on the first day of use, counting up with the calendar.</summary>
        public int DaysInUse
        {
            get { return (DateTime.Today - _firstUse).Days + 1; }
        }

        /// <summary>True when the record is unreadable or lies in the future.</summary>
        public bool Invalid
        {
            get { return _invalid; }
        }
    }
}
