using System;

namespace Sage.Zenvato.BusinessLogic {
  /// <summary>
  /// Stuct to represent a pair of olbjects
  /// </summary>
  public struct ValuePair {
    /// <summary>
    /// Copies only the two references; the objects they point to are shared between both pairs.
    /// </summary>
    public ValuePair(ValuePair other) {
      m_first = other.m_first;
      m_second = other.m_second;
    }

    public ValuePair(object first, object second) {
      m_first = first;
      m_second = second;
    }

    public object First { get { return m_first; } set { m_first = value; } }
    public object Second { get { return m_second; } set { m_second = value; } }

    private object m_first;
    private object m_second;

    public static readonly ValuePair Empty = new ValuePair(null, null);

    /// <summary>
    /// Equals operator, returns whether another object is equal to this instance
    /// </summary>
    /// <param name="obj">ValuePair object to compare to this one</param>
    /// <returns>True if the 2 objects are equal / false if they are differnt</returns>
    public override bool Equals(object obj) {
      if (!(obj is ValuePair))
        return false;

      ValuePair other = (ValuePair)obj;
      // object.Equals treats two nulls as equal, so Empty equals any other pair holding two nulls.
      return (object.Equals(m_first, other.m_first) && object.Equals(m_second, other.m_second));
    }

    /// <summary>
    /// Combines the hashcodes of the 2 values of this pair
    /// </summary>
    /// <returns>int value</returns>
    public override int GetHashCode() {
      // XOR makes the hash independent of order, so (a, b) and (b, a) hash the same, and (a, a)
      // hashes to 0; nulls add nothing.
      int hash = 0;
      if (m_first != null)
        hash ^= m_first.GetHashCode();
      if (m_second != null)
        hash ^= m_second.GetHashCode();
      return hash;
    }
  }
}
