using System;
using System.Linq;
using System.Text;

namespace Sage.Zenvato.DataTypes
{
    class CreatedField : KeyField
    {
        #region Constructors
        public CreatedField(Random random)
            : base(random, 12)
        {
            _created = DateTime.Now;
        }

        public CreatedField(Random random, string source)
            : this(random)
        {
            _encoded = source;

            string monthE = _encoded.Substring(0, 1);
            string dayE = _encoded.Substring(1, 2);
            string yearE = _encoded.Substring(3, 4);
            string hourE = _encoded.Substring(7, 1);
            string minuteE = _encoded.Substring(8, 2);
            string secondE = _encoded.Substring(10, 2);

            int month = GetIndexFromRandom(Months, monthE[0]) + 1;
            int day = DecodeNumber(dayE);
            int year = DecodeNumber(yearE);
            int hour = GetIndexFromRandom(Hours, hourE[0]) + 1;
            int minute = DecodeNumber(minuteE);
            int second = DecodeNumber(secondE);

            string text = string.Format("{0}-{1}-{2} {3}:{4}:{5}", year, month, day, hour, minute, second);
            DateTime.TryParse(text, out _created);
        }
        #endregion

        #region Public Methods
        public override string Encoded()
        {
            if (Size != _encoded.Length)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(GetMonth(_created.Month));
                sb.Append(GetNumber(_created.Day));
                sb.Append(GetNumber(_created.Year));
                sb.Append(GetHour(_created.Hour));
                sb.Append(GetNumber(_created.Minute));
                sb.Append(GetNumber(_created.Second));

                _encoded = sb.ToString();
            }

            return (_encoded);
        }

        public override string Raw()
        {
            return (_created.ToString("MM'/'dd'/'yyyy HH':'mm':'ss"));
        }
        #endregion

        #region Public Properties
        public bool ValidDate
        {
            get { return (!_created.Equals(DateTime.MinValue)); }
        }
        #endregion

        #region Private Methods
        private int GetIndexFromRandom(int[][] list, char val)
        {
            for (int i = 0; i < list.Length; i++)
            {
                foreach (int index in list[i])
                {
                    if (val == _validEncodedValues[index])
                    {
                        return (i);
                    }
                }
            }

            return (-1);
        }

        private int DecodeNumber(string encoded)
        {
            int value = 0;

            foreach (char c in encoded)
            {
                value = value * 10 + GetIndexFromRandom(Numbers, c);
            }

            return (value);
        }

        private char GetMonth(int month)
        {
            return (GetCharAtRandomIndex(Months[month - 1]));
        }

        private string GetNumber(int number)
        {
            StringBuilder sb = new StringBuilder();

            foreach (char digit in number.ToString("00"))
            {
                sb.Append(GetCharAtRandomIndex(Numbers[digit - '0']));
            }

            return (sb.ToString());
        }

        private char GetHour(int hour)
        {
            return (_validEncodedValues[Hours[hour - 1][0]]);
        }
        #endregion

        #region Private Properties
        private DateTime _created;
        private string _encoded = string.Empty;

        private int[][] Months = new int[][]
        {
            new int[] { 0, 1, 25 },
            new int[] { 20, 3, 26 },
            new int[] { 4, 21 },
            new int[] { 6, 7, 28 },
            new int[] { 8, 9, 29 },
            new int[] { 10, 11, 30 },
            new int[] { 12, 13, 31 },
            new int[] { 14, 15 },
            new int[] { 16, 17, 24 },
            new int[] { 18, 19 },
            new int[] { 2, 5 },
            new int[] { 22, 23, 27 }
        };

        private int[][] Hours = new int[][]
        {
            new int[] { 1 },
            new int[] { 19 },
            new int[] { 3 },
            new int[] { 4 },
            new int[] { 6 },
            new int[] { 7 },
            new int[] { 8 },
            new int[] { 9 },
            new int[] { 10 },
            new int[] { 12 },
            new int[] { 14 },
            new int[] { 15 },
            new int[] { 16 },
            new int[] { 17 },
            new int[] { 5 },
            new int[] { 18 },
            new int[] { 2 },
            new int[] { 20 },
            new int[] { 21 },
            new int[] { 11 },
            new int[] { 23 },
            new int[] { 24 },
            new int[] { 28 },
            new int[] { 31 }
        };

        private int[][] Numbers = new int[][]
        {
            new int[] { 0, 3, 5, 7, 9 },
            new int[] { 1, 4, 6, 8, 10 },
            new int[] { 11, 24 },
            new int[] { 15, 25 },
            new int[] { 14, 26 },
            new int[] { 12, 27 },
            new int[] { 13, 28 },
            new int[] { 18, 29 },
            new int[] { 17, 30 },
            new int[] { 16, 31 }
        };
        #endregion
    }
}
