using System;
using System.Collections.Generic;

namespace MelmeNex.Rules
{
   /// <summary>
   /// A generic list of Rules.
   /// </summary>
   public class RuleList : IList<Rule>
   {
      /// <summary>
      /// Every member delegates to this list, so order, duplicates and null entries follow
      /// List&lt;Rule&gt; behaviour.
      /// </summary>
      private List<Rule> m_ruleList;

      /// <summary>
      /// Default constructor for RuleList
      /// </summary>
      public RuleList()
      {
         m_ruleList = new List<Rule>();
      }

      /// <summary>
      /// Adds a collection of rules to an existing RuleList
      /// </summary>
      /// <param name="collection">IEnumerable collection of rules to add</param>
      public void AddRange(IEnumerable<Rule> collection)
      {
         // A null collection throws, and the rules are appended in enumeration order after the
         // existing ones.
         m_ruleList.AddRange(collection);
      }

      /// <summary>
      /// Used to retrieve the index of a rule in the RuleList.
      /// </summary>
      /// <param name="item">Rule in question.</param>
      /// <returns>Index in the underlying collection of the specified rule.</returns>
      public int IndexOf(Rule item)
      {
         return m_ruleList.IndexOf(item);
      }

      /// <summary>
      /// Used to insert a rule at a specified point in the RuleList.
      /// </summary>
      /// <param name="index">Index to insert the rule at.</param>
      /// <param name="item">Rule to insert.</param>
      public void Insert(int index, Rule item)
      {
         // An index equal to Count appends, and an index outside 0 to Count throws
         // ArgumentOutOfRangeException.
         m_ruleList.Insert(index, item);
      }

      /// <summary>
      /// Used to remove a rule at a specified index from the RuleList.
      /// </summary>
      /// <param name="index">Index at which to remove the rule.</param>
      public void RemoveAt(int index)
      {
         m_ruleList.RemoveAt(index);
      }

      /// <summary>
      /// Used to retrieve the Rule at the specified index in the RuleList.
      /// </summary>
      /// <param name="index">Zero-based index at which to retrieve the rule.</param>
      /// <returns>The underlying rule requested.</returns>
      public Rule this[int index]
      {
         get
         {
            return m_ruleList[index];
         }
         set
         {
            m_ruleList[index] = value;
         }
      }

      /// <summary>
      /// Used to add a rule to the RuleList.  Adds the rule to the end of the list.  No gaurantee is made as to its index afterwards.
      /// </summary>
      /// <param name="item">Rule to add.</param>
      public void Add(Rule item)
      {
         m_ruleList.Add(item);
      }

      /// <summary>
      /// Removes all rules from the RuleList.
      /// </summary>
      public void Clear()
      {
         m_ruleList.Clear();
      }

      /// <summary>
      /// Determines if a specified rules is in the RuleList.
      /// </summary>
      /// <param name="item">Rule to query for.</param>
      /// <returns>Whether or not the rule is in the RuleList.</returns>
      public bool Contains(Rule item)
      {
         // Membership uses the Rule equality that List<Rule> applies, which is reference equality
         // unless Rule overrides Equals.
         return m_ruleList.Contains(item);
      }

      /// <summary>
      /// Copies all of the Rules contained in the RuleList, sequentially,starting at specified index in the underying collection.
      /// </summary>
      /// <param name="array">Array of Rules to copy values to.</param>
      /// <param name="arrayIndex">Starting index to copy the values to.</param>
      public void CopyTo(Rule[] array, int arrayIndex)
      {
         m_ruleList.CopyTo(array, arrayIndex);
      }

      /// <summary>
      /// Returns the count of all rules in the RuleList.
      /// </summary>
      public int Count
      {
         get { return m_ruleList.Count; }
      }

      /// <summary>
      /// Returns whether or the RuleList is read-only.  RuleLists are always read/write because they use the standard List generic underneath.
      /// </summary>
      public bool IsReadOnly
      {
         // This asks the wrapped list, which for List<Rule> reports false.
         get { return (m_ruleList as IList<Rule>).IsReadOnly; }
      }

      /// <summary>
      /// Used to remove a rule from the RuleList.
      /// </summary>
      /// <param name="item">Item to remove.</param>
      /// <returns>True if successfully removed, false if otherwise.</returns>
      public bool Remove(Rule item)
      {
         // Only the first matching rule is removed, so duplicates remain, and the result is false
         // when no match is found.
         return m_ruleList.Remove(item);
      }

      /// <summary>
      /// Returns an enumerator containing all of the rules in the RuleList.
      /// </summary>
      /// <returns>Enumerator of all rules in RuleList.</returns>
      public IEnumerator<Rule> GetEnumerator()
      {
         // The cast boxes the struct enumerator, so changing the list while enumerating still
         // throws InvalidOperationException.
         return m_ruleList.GetEnumerator();
      }

      /// <summary>
      /// Non-generic callers such as foreach over IEnumerable get the same underlying enumerator.
      /// </summary>
      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
         return m_ruleList.GetEnumerator();
      }
   }
}
