/*
 * Joins the items of any sequence into one comma-separated string, quoting each item's ToString
 * text and writing null bare; an empty sequence gives "".
 */
using System.Collections;

namespace VelriNix
{
  public static class CommatizeObjectArray
  {
    public static string Run(IEnumerable array)
    {
            var s = "";
            var firstOne = false;
            foreach (var arg in array) {
                // firstOne turns true after the first item, so commas go only between items: {1,
                // null, "a"} gives "1",null,"a".
                if (firstOne)
                    s += ",";
                firstOne = true;
                if (arg == null)
                    s += "null";
                else {
                    s += "\"";
                    s += arg.ToString();
                    s += "\"";
                }
            }
            return s;
        }
    }
}
