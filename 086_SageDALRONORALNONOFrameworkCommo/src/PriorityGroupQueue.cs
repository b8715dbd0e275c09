/*
 * Holds items in separate groups keyed by enum value and hands them out group by group. A group is
 * created on its first Enqueue, as a FIFO queue or a LIFO stack depending on the type given to
 * SetupGroup. Each Enqueue moves its group to the front of an ordered list, and Dequeue without a
 * group takes from that front group, so the group most recently enqueued to is served first. A
 * group is dropped from both the list and the lookup table as soon as it empties, and these two
 * collections hold the same group objects.
 */
using System;
using System.Collections;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
    public class PriorityGroupQueue
    {
        public enum GroupType { FIFO, LIFO, Priority };

        public PriorityGroupQueue()
        {

        }

        public void SetupGroup(Enum group, GroupType groupType)
        {
            // This only affects groups created afterwards, because an existing group keeps the
            // queue or stack it was built with; unregistered groups default to FIFO in
            // GetGroupType.
            m_GroupTypes[group] = groupType;
        }

        public void Enqueue(Enum group, object item)
        {
            IGroupQueue groupQueue = CreateGroupQueue(group);
            groupQueue.Enqueue(item);
        }

        public object Dequeue()
        {
            object retObj = null;
            // A dequeued null item looks the same as no item, so after one the loop goes on to the
            // next front group instead of returning.
            while (m_PrioritizedTaskGroups.Count > 0)
            {
                IGroupQueue groupQueue = m_PrioritizedTaskGroups[0] as IGroupQueue;
                if (groupQueue.Count > 0)
                    retObj = groupQueue.Dequeue();

                // Dropping an emptied group here keeps index 0 on a group that still has items.
                // For example, taking the last item of group A makes group B the new front.
                if (groupQueue.Count == 0)
                    RemoveGroupQueue(groupQueue.Group);

                if (retObj != null)
                    break;
            }

            return retObj;
        }

        public object Dequeue(Enum group)
        {
            object retObj = null;
            IGroupQueue groupQueue = GetGroupQueue(group);
            if (groupQueue != null)
            {
                if (groupQueue.Count > 0)
                    retObj = groupQueue.Dequeue();

                // As in the other Dequeue, an emptied group is removed at once, so Contains(group)
                // becomes false and a later Enqueue creates it again.
                if (groupQueue.Count == 0)
                    RemoveGroupQueue(group);
            }
            return retObj;
        }

        public void Clear()
        {
            // m_GroupTypes is left untouched, so types registered through SetupGroup still apply
            // to groups created after a Clear.
            m_PrioritizedTaskGroups.Clear();
            m_TaskGroupsByGroup.Clear();
        }

        public void Remove(Enum group)
        {
            RemoveGroupQueue(group);
        }

        public bool Contains(Enum group)
        {
            return m_TaskGroupsByGroup.Contains(group);
        }

        public int Count(Enum group)
        {
            int count = 0;

            IGroupQueue groupQueue = GetGroupQueue(group);
            if (groupQueue != null)
                count = groupQueue.Count;

            return count;
        }

        public int GroupCount
        {
            get { return m_PrioritizedTaskGroups.Count; }
        }

        public int Count()
        {
            int count = 0;

            for (int i = 0, maxI = m_PrioritizedTaskGroups.Count; i < maxI; i++)
            {
                IGroupQueue groupQueue = m_PrioritizedTaskGroups[i] as IGroupQueue;
                count += groupQueue.Count;
            }

            return count;
        }

        private void RemoveGroupQueue(Enum group)
        {
            if (m_TaskGroupsByGroup.Contains(group))
            {
                object groupQueue = m_TaskGroupsByGroup[group];
                // ArrayList.Remove matches by Equals, which for these Queue and Stack objects is
                // reference identity, so it finds exactly the instance stored in the table.
                m_PrioritizedTaskGroups.Remove(groupQueue);
                m_TaskGroupsByGroup.Remove(group);
            }
        }

        private IGroupQueue GetGroupQueue(Enum group)
        {
            IGroupQueue groupQueue = null;
            if (m_TaskGroupsByGroup.Contains(group))
                groupQueue = m_TaskGroupsByGroup[group] as IGroupQueue;

            return groupQueue;
        }

        private GroupType GetGroupType(Enum group)
        {
            GroupType groupType = GroupType.FIFO;
            if (m_GroupTypes.Contains(group))
                groupType = (GroupType)m_GroupTypes[group];
            return groupType;
        }

        private IGroupQueue CreateGroupQueue(Enum group)
        {
            object groupQueue = null;
            if (m_TaskGroupsByGroup.Contains(group))
                groupQueue = m_TaskGroupsByGroup[group];

            if (groupQueue == null)
            {
                switch (GetGroupType(group))
                {
                    // A Priority group gets the same plain FIFO queue as a FIFO group.
                    case GroupType.FIFO:
                    case GroupType.Priority:
                        groupQueue = new GroupQueue(group);
                        break;
                    case GroupType.LIFO:
                        groupQueue = new GroupStack(group);
                        break;
                }

                // A new group goes to index 0 and is served next. For example, Enqueue(A),
                // Enqueue(B), Enqueue(A) leaves the order A, B, so Dequeue() returns A's items
                // before B's.
                m_PrioritizedTaskGroups.Insert(0, groupQueue);
                m_TaskGroupsByGroup.Add(group, groupQueue);
            }
            //Move the group to the front of the line.  The most recently touched priority group gets dibs.
            else if (m_PrioritizedTaskGroups.IndexOf(groupQueue) != 0)
            {
                m_PrioritizedTaskGroups.Remove(groupQueue);
                m_PrioritizedTaskGroups.Insert(0, groupQueue);
            }

            return groupQueue as IGroupQueue;
        }

        private ArrayList m_PrioritizedTaskGroups = new ArrayList();
        private Hashtable m_TaskGroupsByGroup = new Hashtable();
        private Hashtable m_GroupTypes = new Hashtable();

        /// <summary>
        /// Gives the stack-backed group the same Enqueue and Dequeue names as Queue, so callers
        /// never check which kind a group is.
        /// </summary>
        private interface IGroupQueue
        {
            Enum Group
            {
                get;
            }

            int Count
            {
                get;
            }

            void Enqueue(object item);

            object Dequeue();
        }

        private class GroupQueue : Queue, IGroupQueue
        {
            public GroupQueue(Enum Group)
            {
                this.m_Group = Group;
            }

            public Enum Group
            {
                get { return m_Group; }
            }

            private Enum m_Group;
        }

        /// <summary>
        /// Enqueue pushes and Dequeue pops, so this group returns its most recently added item
        /// first.
        /// </summary>
        private class GroupStack : Stack, IGroupQueue
        {
            public GroupStack(Enum Group)
            {
                this.m_Group = Group;
            }

            public Enum Group
            {
                get { return m_Group; }
            }

            public void Enqueue(object item)
            {
                this.Push(item);
            }

            public object Dequeue()
            {
                return this.Pop();
            }

            private Enum m_Group;
        }
    }
}
