using System;
using System.Linq;
using System.Text;

namespace Sage.Zenvato.DataTypes
{
    class ReleaseField : KeyField
    {
        #region Constructors
        public ReleaseField(string release, Random random)
            : base(random, 4)
        {
            _release = release;
        }

        public ReleaseField(Random random, string encodedRelease)
            : base(random, 4)
        {
            int release = 0;

            foreach (char c in encodedRelease)
            {
                int digit = GetYearFromIndex(GetIndexForValue(c));

                if (-1 == digit)
                {
                    throw (new InvalidProductKey());
                }

                release = release * 10 + digit;
            }

            _release = release.ToString();
        }
        #endregion

        #region Public Methods
        public override string Encoded()
        {
            StringBuilder sb = new StringBuilder();

            foreach (char digit in _release)
            {
                sb.Append(GetCharAtRandomIndex(Numbers[digit - '0']));
            }

            return (sb.ToString());
        }

        public override string Raw()
        {
            return (_release);
        }
        #endregion

        #region Private Methods
        private int GetYearFromIndex(int index)
        {
            for (int i = 0; i < Numbers.Length; i++)
            {
                foreach (int value in Numbers[i])
                {
                    if (value == index)
                    {
                        return (i);
                    }
                }
            }

            return (-1);
        }
        #endregion

        #region Private Properties
        private string _release = string.Empty;
        private int[][] Numbers = new int[][]
        {
            new int[] { 11, 14, 16, 19, 21 },
            new int[] { 12, 15, 17, 18, 22 },
            new int[] { 24 },
            new int[] { 25 },
            new int[] { 26 },
            new int[] { 27 },
            new int[] { 28 },
            new int[] { 29 },
            new int[] { 30 },
            new int[] { 31 }
        };
        #endregion
    }
}
