#region Using Directives

using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.InterOp.Managed;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.Filter;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

#endregion

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// JobPhaseCostSDE is a control that extends VirtualTreeSDE
	/// </summary>
	[DesignTimeVisible(true)]
	public class JobPhaseCostSDE : VirtualTreeSDE, ISageTreeDataSource
	{
		/// <summary>
		/// Job filter on the Inactive flag that follows the global hide-inactive option. It
		/// switches between "false or null only" and "true or false" whenever that option changes.
		/// </summary>
		private class InactiveJobPropertyFilter : PropertyFilter
		{
			//we need to ensure we track the old filter so that the inactive hide option doesn't get out of sync 
			private AMNotificationAwareInactiveFilter m_oldFilter= new AMNotificationAwareInactiveFilter();

            /// <summary>
            /// Job Property Filter with the inactive comparison off and tie that into the old inactive filter so that the Inactive global option will force the filter to be reloaded
            /// also make sure that if the comparison is currently set to off when the inactive filter notifies us that it has changed to make sure we do disable or return all records based on the inactive flag.
            /// </summary>
			public InactiveJobPropertyFilter()
				: base(JobProperty.Inactive, PropertyFilter.ComparisonOperator.EqualTo, false)
			{
				// Runs the handler once before subscribing, so the comparison matches the current
				// global option from the start and not only after the first change.
				M_oldFilter_HideInactiveGlobalOptionChanged(this, EventArgs.Empty);
				m_oldFilter.HideInactiveGlobalOptionChanged += M_oldFilter_HideInactiveGlobalOptionChanged;
			}

			private void M_oldFilter_HideInactiveGlobalOptionChanged(object sender, EventArgs e)
			{
				// Hiding inactive jobs keeps records whose flag is false (the company's jobs table
				// holds no null flag, so equal-to is equal-or-null there). Showing them
				// lists both true and false, so every job passes.
				if (m_oldFilter.HideInActiveRecords)
				{
                    //set the comparison to equal which will cause the filter to return all records that are false
                    Comparison = PropertyFilter.ComparisonOperator.EqualTo;
                    // Keeps the existing comparison key and replaces only the data, so the filter
                    // keeps pointing at JobProperty.Inactive.
                    SetComparisonData(ComparisonData.Key, false);
				}
				else
				{
					//set the comparison to inlist which will cause the filter to return all records containing true or false
                    Comparison = PropertyFilter.ComparisonOperator.In;
                    SetComparisonData(ComparisonData.Key, new bool[] { true, false });
				}
			}
		}

        private SearchCache<int> m_searchCache;
        protected static readonly int s_sortableColumnCount = 2;
        protected static readonly string s_inactiveCue = ResourceManager.Instance.GetString("SDE.InactiveCue", false);

        enum TreeLevel { Job, Phase, CostCode };

        #region SearchCache class
	    /// <summary>
	    /// Remembers, per tree level, which indices are already known not to match the current
	    /// search text, so repeated searches do not test them again. Keys are indices within a
	    /// level's own list, not tree addresses. Every job that has phases shows the whole phase
	    /// list, and every phase with cost codes shows the whole cost code list. A phase index that
	    /// failed under one job therefore fails under every job, and one entry covers all parents.
	    /// </summary>
	    private class SearchCache<KeyType>
	    {
	        private int[] m_totalCounts;
	        private Dictionary<KeyType, bool>[] m_skipLists;

            public SearchCache(int numberOflevels)
	        {
	            m_totalCounts = new int[numberOflevels];
	            m_skipLists = new Dictionary<KeyType, bool>[numberOflevels];
	            for (int i = 0; i < numberOflevels; ++i)
	            {
	                m_totalCounts[i] = 0;
                    m_skipLists[i] = new Dictionary<KeyType, bool>();
	            }
	        }

	        public void SetTotalCount(TreeLevel level, int totalCount)
	        {
	            int levelNumber = (int)level;
	            m_totalCounts[levelNumber] = totalCount;
	        }

	        public bool SkipLevel(TreeLevel level)
	        {
                // A level counts as exhausted only when every record in it has been skipped. With
                // a total of 0 and an empty skip list this is already true, so an empty level is
                // never searched.
                return m_skipLists[(int)level].Count == m_totalCounts[(int)level];
	        }

	        public bool SkipRecord(TreeLevel level, KeyType key)
	        {
	            int levelNumber = (int)level;
                return m_skipLists[levelNumber].ContainsKey(key);
	        }

	        public void AddRecordToSkip(TreeLevel level, KeyType key)
	        {
	            int levelNumber = (int)level;
                m_skipLists[levelNumber][key] = true;
	        }

	        /// <summary>
	        /// Only the skip lists are reset. The total counts stay as set by CreateDataSource
	        /// until that method sets them again.
	        /// </summary>
	        public void Clear()
            {
                for (int i = 0; i < m_skipLists.Length; ++i)
                {
                    m_skipLists[i].Clear();
                }
            }
        }
        #endregion

        #region Private variables

        private bool m_designTime;

        private SafeDelegate m_UpdatedEvent;

        private MiniJobList m_jobs;
        private MiniPhaseList m_phases;
        private MiniCostCodeList m_costs;

        private BillingMethodTypes[] m_billingMethodFilter;

        private Dictionary<string, int> m_jobsIDIndexMap;

        private System.ComponentModel.IContainer components;

        #endregion // Private variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the JobPhaseCostSDE control.
        /// </summary>
        public JobPhaseCostSDE()
        {
            InitializeComponent();
            this.ControlValidationMode = ValidationMode.OnLeave;
            m_designTime = BaseUserControl.IsDesignMode;
            
            // One skip list per TreeLevel value (Job, Phase, CostCode), so the count must match
            // the number of levels in the enum.
            m_searchCache = new SearchCache<int>(3);

            m_list.SearchStringChanged += new EventHandler(m_list_SearchStringChanged);
            // A new sort order changes the positions of nodes, so indices cached as non-matching
            // under the old order no longer apply.
            m_list.SortColumnChanged += new EventHandler(m_list_SearchStringChanged);

            //give enough for maximum length plus , plus maximum length plus , plus maximum length
            this.MaxLength = 62;
            
        } // end of JobPhaseCostSDE()

        #endregion // Constructor()

        #region IDisposable methods

        /// <summary>
        /// Releases the unmanaged resources used by the object, and optionally
        /// releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged
        /// resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
             // Setting DataSource to null first stops the tree from asking this control for nodes
             // while its lists are being detached.
             if (disposing)
            {
                // Detach from the DataSource.
                DataSource = null;

                // Detach from the various DataLists if they exist.
                SetupDataSource(m_jobs, false);
                SetupDataSource(m_phases, false);
                SetupDataSource(m_costs, false);
           
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        } // end of Dispose()

        #endregion // IDisposable methods 

        #region Public properties

        [Category("Focus"), DefaultValue(ValidationMode.OnLeave), Description("Behavior of the control when validation fails")]
        public override ValidationMode ControlValidationMode
        {
            get { return base.ControlValidationMode; }
            set { base.ControlValidationMode = value; }
        }

        #endregion // Public properties

        #region Protected methods

        /// <summary>
        /// Some Entity Lists have events that we need to handle when attaching or detaching 
        /// from them.
        /// </summary>
        /// <param name="source">The entity list.</param>
        /// <param name="attach">Whether we are attaching or not.</param>
        protected void AttachToEntityListEvents(EntityList source, bool attach)
        {
            if (source != null)
            {
                AMNotificationAwareInactiveFilter eventRaiserFilter = source.Filter as AMNotificationAwareInactiveFilter;
                if (eventRaiserFilter != null)
                {
                    if (attach)
                    {
                        eventRaiserFilter.HideInactiveGlobalOptionChanged += new EventHandler(filter_HideInactiveGlobalOptionChanged);
                    }
                    else
                    {
                        eventRaiserFilter.HideInactiveGlobalOptionChanged -= new EventHandler(filter_HideInactiveGlobalOptionChanged);
                    }
                }

                // These collections may change after they are initially
                // loaded, so let's listen for changes.
                if (attach)
                {
                    source.ListChanged += new ListChangedEventHandler(source_ListChanged);
                }
                else
                {
                    source.ListChanged -= new ListChangedEventHandler(source_ListChanged);
                }
            }
        } // end of AttachToEntityListEvents()

        /// <summary>
        /// Passes list changes on to Updated subscribers, with this control as sender.
        /// </summary>
        private void source_ListChanged(object sender, ListChangedEventArgs e)
        {
            SafeDelegate updatedEvent = m_UpdatedEvent;
            if (updatedEvent != null)
            {
                updatedEvent.InvokeSafe(new object[] { this, e });
            }
        } // end of source_ListChanged()

        private void filter_HideInactiveGlobalOptionChanged(object sender, EventArgs e)
        {
            ForceReload();
        }

        //clear all the lists to cause a reload the next time DataSource is used
        protected void ForceReload()
        {
            if (m_jobs != null)
                m_jobs.Clear(true);
            if (m_phases != null)
                m_phases.Clear(true);
            if (m_costs != null)
                m_costs.Clear(true);
        }

        protected override bool ItemExists(string entry)
        {
            return ItemExistsInDatabase(entry);
        }

        protected override void OnValidatingPreProcess(CancelEventArgs e)
        {
            base.OnValidatingPreProcess(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            //only do the normal ID approach if the user actually modified the text
            //allows us to override the normal behavior that fixes the text box
            if (Modified)
            {
                string value = GetExistingID(Text);
                if (!string.IsNullOrEmpty(value))
                    dirtyText = value;
            }

            //we need to clear the lists in order to make us refresh the cost codes(both id and descriptions)
            ForceReload();

            base.OnLeave(e);
        }

	    protected override void OnCreateControl()
		{
			base.OnCreateControl();
			if (!m_designTime)
			{
				CreateDataSource();
			}
		} // end of OnCreateControl()

        #region IDataGridViewEditingControl Implementation

        /// <summary>
        /// Returns the edited ID item when grid goes into commit mode
        /// </summary>
        public override object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            //only do the normal ID approach if the user actually modified the text
            //allows us to override the normal behavior that fixes the text box
            if (Modified)
            {
                string value = GetExistingID(Text);
                if (!string.IsNullOrEmpty(value))
                    dirtyText = value;
            }

            return base.GetEditingControlFormattedValue(context);
        }

        #endregion // IDataGridViewEditingControl Implementation

        protected override void LaunchEditScreen(string ID, bool modal)
		{
			string transID = ID;
			// Only the job part of a "job,phase,cost" value is passed on. The edit screen opened
			// is the job window.
			string[] items = ID.Split(',');
			if (items.Length > 0)
			{
				transID = items[0];
			}

			LaunchUnmanagedWindow.LaunchJobWindow(new string[] { transID }, modal);
		} // end of LaunchEditScreen()

        /// <summary>
        /// If the search text changed, clear the cache.
        /// </summary>
        protected void m_list_SearchStringChanged(object sender, EventArgs e)
        {
            m_searchCache.Clear();
        } // end of m_list_SearchStringChanged()

        /// <summary>
        /// Does the specified string contain the specified search text?
        /// </summary>
        /// <param name="str">String to be checked.</param>
        /// <param name="searchText">Search Text</param>
        /// <param name="caseSensitive">Should the test be case-sensitive?</param>
        /// <returns></returns>
        protected static bool ContainsString(string str, string searchText, bool caseSensitive)
        {
            bool match = false;

            if (!string.IsNullOrEmpty(str))
            {
                StringComparison comp = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

                if (str.IndexOf(searchText, comp) > -1)
                {
                    match = true;
                }
            }

            return match;
        }

        /// <summary>
        /// Does the node at the specified level and index contain the specified
        /// search text?
        /// </summary>
        /// <param name="level">Level in the tree.</param>
        /// <param name="index">Index within the specified level.</param>
        /// <param name="searchText">Search Text</param>
        /// <param name="caseSensitive">Should the test be case-sensitive?</param>
        /// <returns></returns>
        private bool NodeContainsString(TreeLevel level, int index, string searchText, bool caseSensitive)
        {
            bool doesNodeContainsString = false;

            switch (level)
            {
                
				case TreeLevel.Job:
					{
						MiniJob job = m_jobs[index];
                        doesNodeContainsString = ContainsString(job.ID, searchText, caseSensitive) ||
                                                ContainsString(job.Description, searchText, caseSensitive) ||
                                                ContainsString(job.CustomerId, searchText, caseSensitive);
						break;
					}
				case TreeLevel.Phase:
					{
						MiniPhase phase = m_phases[index];
                        doesNodeContainsString = ContainsString(phase.ID, searchText, caseSensitive) ||
                                                ContainsString(phase.Description, searchText, caseSensitive);
						break;
					}
				case TreeLevel.CostCode:
					{
						MiniCostCode cost = m_costs[index];
                        doesNodeContainsString = ContainsString(cost.ID, searchText, caseSensitive) ||
                                                ContainsString(cost.Description, searchText, caseSensitive);
						break;
					}
            }
            return doesNodeContainsString;
        }

        /// <summary>
        /// Search the subtree starting at the specified level and index for a node containing the 
        /// specified search text.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="index"></param>
        /// <param name="searchText"></param>
        /// <param name="caseSensitive"></param>
        /// <param name="includeRootNode">Should we pass back a match if the root (starting node) contains it?</param>
        /// <returns></returns>
        private SageTreeNodeInfo SearchSubtree(TreeLevel level, int index, string searchText, bool caseSensitive, bool includeRootNode)
        {
            SageTreeNodeInfo nodeWithText = null;
            // The numeric level doubles as the depth, so a node at this level has an address of
            // level + 1 elements. For example, a cost code has three: job, phase, cost code.
            int numAddressElements = (int)level;

            // Check the root node first, if needed.
            if (includeRootNode)
            {
                if (!m_searchCache.SkipRecord(level, index))
                {
                    if (NodeContainsString(level, index, searchText, caseSensitive))
                    {
                        // Only the last slot is known here. Each caller writes its own index into
                        // its slot as the recursion unwinds. A match on cost code 5 under phase 2
                        // of job 7 ends up as { 7, 2, 5 }.
                        int[] address = new int[numAddressElements + 1];
                        address[numAddressElements] = index;
                        for (int i = 0; i < numAddressElements - 1; ++i)
                        {
                            address[i] = 0;
                        }
                        nodeWithText = new SageTreeNodeInfo(address);
                        return nodeWithText;
                    }
                }
            }

            // Check the children next.
            if (nodeWithText == null)
            {
                switch (level)
                {
                    case TreeLevel.Job:
                        {
                            // Check the phases for this job. (No need to check the jobs themselves.)
                            if (m_jobs[index].HasPhases) 
                            {
                                // Children are the whole phase list, not a per-job subset. The
                                // loop stops early once every phase index is in the skip list or a
                                // match is found.
                                for (int i = 0; !m_searchCache.SkipLevel(level + 1) && i < m_phases.Count && nodeWithText == null; ++i)
                                {
                                    nodeWithText = SearchSubtree(level + 1, i, searchText, caseSensitive, true);
                                    if (nodeWithText != null)
                                    {
                                        // Fills in this job's slot in the child's address, which
                                        // was sized for the deeper level.
                                        nodeWithText.Address[numAddressElements] = index;
                                    }

                                }
                            }
                            break;
                        }
                    case TreeLevel.Phase:
                        {
                            // Check the cost codes for this phase. (No need to check the phases themselves.)
                            if (m_phases[index].HasCostCodes)
                            {
                                for (int i = 0; !m_searchCache.SkipLevel(level + 1) && i < m_costs.Count && nodeWithText == null; ++i)
                                {
                                    nodeWithText = SearchSubtree(level + 1, i, searchText, caseSensitive, true);
                                    if (nodeWithText != null)
                                    {
                                        nodeWithText.Address[numAddressElements] = index;
                                    }
                                }
                            }
                            break;
                        }
                }
            }

            // Only nodes whose whole subtree failed are cached as skipped. When includeRootNode is
            // false the root itself was not tested, so it must not be recorded.
            if (includeRootNode)
            {
                if (nodeWithText == null)
                {
                    m_searchCache.AddRecordToSkip(level, index);
                }
            }
            return nodeWithText;
        }

        /// <summary>
        /// If currentNode is null, the search starts with the first job.
        /// </summary>
        private SageTreeNodeInfo FindNextNodeWithText(SageTreeNodeInfo currentNode, string searchText, bool caseSensitive, bool includeCurrentNode)
        {
            SageTreeNodeInfo containsTextNode = null;

            if (currentNode == null)
            {
                for (int i = 0; i < m_jobs.Count && containsTextNode == null; ++i)
                {
                    containsTextNode = SearchSubtree(TreeLevel.Job, i, searchText, caseSensitive, true);
                }
            }
            else
            {
                TreeLevel level = (TreeLevel)currentNode.Level;

                // Search children of this node first. 
                containsTextNode = SearchSubtree(level, currentNode.Index, searchText, caseSensitive, includeCurrentNode);

                // If a match was found among the child nodes, then prepare this match with the 
                // parent addresses. Otherwise, we'll check subsequent nodes at this level,
                // and then begin popping up the tree looking for matches at other levels.
                if (containsTextNode == null)
                {
                    switch (level)
                    {
                        case TreeLevel.Job:
                            for (int i = currentNode.Index + 1; !m_searchCache.SkipLevel(level) && i < m_jobs.Count && containsTextNode == null; ++i)
                            {
                                containsTextNode = SearchSubtree(level, i, searchText, caseSensitive, true);
                            }
                            break;
                        case TreeLevel.Phase:
                            for (int i = currentNode.Index + 1; !m_searchCache.SkipLevel(level) && i < m_phases.Count && containsTextNode == null; ++i)
                            {
                                containsTextNode = SearchSubtree(level, i, searchText, caseSensitive, true);
                            }
                            break;
                        case TreeLevel.CostCode:
                            for (int i = currentNode.Index + 1; !m_searchCache.SkipLevel(level) && i < m_costs.Count && containsTextNode == null; ++i)
                            {
                                containsTextNode = SearchSubtree(level, i, searchText, caseSensitive, true);
                            }
                            break;
                    }
                }

                if (containsTextNode != null)
                {
                    // A match found at this level or below only knows the slots from this level
                    // down. The ancestor slots are copied from currentNode's address.
                    for (int i = 0; i < currentNode.Level; ++i)
                    {
                        containsTextNode.Address[i] = currentNode.Address[i];
                    }
                }
                else
                {
                    SageTreeNodeInfo nextSibling = null;
                    SageTreeNodeInfo tmpNode = currentNode;
                    while (nextSibling == null)
                    {
                        tmpNode = GetParentNode(tmpNode);
                        if (tmpNode == null)
                        {
                            // currentNode was at the root level, so no next sibling. We're done.
                            break;
                        }
                        nextSibling = GetNextSiblingNode(tmpNode);
                    }

                    if (nextSibling != null)
                    {
                        // Restarts from the ancestor's next sibling with that sibling included, so
                        // the sibling itself is tested and not only its children.
                        containsTextNode = FindNextNodeWithText(nextSibling, searchText, caseSensitive, true);
                    }
                }
            }
            return containsTextNode;
        }

        protected bool ItemExistsInDatabase(string entry)
        {
            string value;
            return ExistsHelper(entry, out value);
        }

        protected string GetExistingID(string entry)
        {
            string value;
            ExistsHelper(entry, out value);
            return value;
        }

        /// <summary>
        /// Checks a typed "job[,phase[,cost code]]" entry against stored records. On success,
        /// DBValue receives the IDs as loaded from the records, joined by commas, e.g. "101,4,6". A
        /// segment may not be given without all segments before it, so "101,,6" and ",4" are
        /// rejected.
        /// </summary>
        protected bool ExistsHelper(string entry, out string DBValue)
        {
            StringBuilder result = new StringBuilder();
            bool exists = true;

            // Split on an empty string gives one empty item, so an empty entry gives no job, phase
            // or cost code. exists stays true and DBValue becomes empty.
            string[] items = entry.Split(',');

            if (items.Length > 0)
            {
                string jobId = items[0];

                string phaseId = string.Empty;
                string costId = string.Empty;

                if (items.Length > 1)
                {
                    phaseId = items[1];
                    if (items.Length > 2)
                    {
                        costId = items[2];
                    }
                }

                if (!String.IsNullOrEmpty(jobId))
                {
                    exists &= MiniJob.DoesMiniJobExist(jobId);
                }
                //if we have a cost code or a phase, but not a job its not valid because its not a chained flag
                else if (!string.IsNullOrEmpty(phaseId) || !string.IsNullOrEmpty(costId))
                {
                    exists = false;
                }

                if (!String.IsNullOrEmpty(phaseId))
                {
                    exists &= MiniPhase.DoesMiniPhaseExist(phaseId);
                }
                //if we have a cost code but not a phase, its not valid because its not a chained flag
                else if (!string.IsNullOrEmpty(costId))
                {
                    exists = false;
                }

                if (!String.IsNullOrEmpty(costId))
                {
                    exists &= MiniCostCode.DoesMiniCostCodeExist(costId);
                }

                // Loading fills in the stored form of each ID, so the returned value can differ
                // from what was typed, for example in letter case. A record missing at load time
                // counts as not existing.
                if (exists)
                {
                    try
                    {
                        //load the job first, then the phase and the cost code

                        MiniJob job = new MiniJob();
                        job.Load(new KeyInfo<String>(jobId));
                        result.Append(job.ID);

                        if (!string.IsNullOrEmpty(phaseId))
                        {
                            MiniPhase phase = new MiniPhase();
                            phase.Load(new KeyInfo<String>(phaseId));

                            result.Append(",");
                            result.Append(phase.ID);

                            if (!string.IsNullOrEmpty(costId))
                            {
                                MiniCostCode cost = new MiniCostCode();
                                cost.Load(new KeyInfo<String>(costId));

                                result.Append(",");
                                result.Append(cost.ID);
                            }
                        }
                    }
                    catch (RecordNotFoundException)
                    {
                        exists = false;
                    }
                }
            }
            if (!exists)
                DBValue = string.Empty;

            //send it back out
            DBValue = result.ToString();
            return exists;
        }

        /// <summary>
        /// Create the job, phase and cost code lists with their filters and sort orders
        /// and use this control as the data source.
        /// </summary>
        protected void CreateDataSource()
        {
            if (m_jobs == null)
            {
                m_jobs = new MiniJobList(false,false);
                
                if (BillingMethodFilter == null)
                {
                    m_jobs.Filter.SortOrders.Add(new PropertySortOrder(MiniJobProperty.ID, PropertySortDirection.Ascending));
                    m_jobs.Filter.SortOrders.Add(new PropertySortOrder(MiniJobProperty.Description, PropertySortDirection.Ascending));

                }
                else
                {
                    List<int> filteredMethods = new List<int>();
                    foreach (var method in BillingMethodFilter)
                    {
                        filteredMethods.Add((int)method);
                    }

                    PropertyFilterGroup filter = new PropertyFilterGroup();
                    filter.Combination = PropertyFilterGroup.CombinationOperator.And;
                    // Billing methods are compared as their integer values. The inactive filter is
                    // ANDed in only on this path.
                    filter.Operands.Add(new PropertyFilter(JobProperty.BillingMethod, PropertyFilter.ComparisonOperator.In, filteredMethods));
                    filter.Operands.Add(new InactiveJobPropertyFilter());
                    filter.SortOrders.Add(new PropertySortOrder(MiniJobProperty.ID, PropertySortDirection.Ascending));
                    filter.SortOrders.Add(new PropertySortOrder(MiniJobProperty.Description, PropertySortDirection.Ascending));

                    m_jobs.Filter = filter;
                }

                SetupDataSource(m_jobs, true);
                m_searchCache.SetTotalCount(TreeLevel.Job, m_jobs.Count);
            }

            if (m_phases == null)
            {
                m_phases = (MiniPhaseList)SetupDataSource(new MiniPhaseList(true, false), true);
                m_phases.Filter.SortOrders.Add(new PropertySortOrder(MiniPhaseProperty.ID, PropertySortDirection.Ascending));
                m_phases.Filter.SortOrders.Add(new PropertySortOrder(MiniPhaseProperty.Description, PropertySortDirection.Ascending));
                m_searchCache.SetTotalCount(TreeLevel.Phase, m_phases.Count);
            }

            if (m_costs == null)
            {
                m_costs = (MiniCostCodeList)SetupDataSource(new MiniCostCodeList(true, false), true);
                m_costs.Filter.SortOrders.Add(new PropertySortOrder(MiniCostCodeProperty.ID, PropertySortDirection.Ascending));
                m_costs.Filter.SortOrders.Add(new PropertySortOrder(MiniCostCodeProperty.Description, PropertySortDirection.Ascending));
                m_searchCache.SetTotalCount(TreeLevel.CostCode, m_costs.Count);
            }

            DataSource = this;
        }

		/// <summary>
		/// Attaching makes the list reload its keys on saves and deletes and subscribes to its
		/// events. Detaching undoes both. A null list is returned unchanged.
		/// </summary>
		private EntityList SetupDataSource(EntityList data, bool attach)
		{
			if (data != null)
			{
				//for asynchronous realtime updates
                data.ReloadKeysOnSavedAndDeletedEvent = attach;

                // Don't worry about the contents until we're actually using them.
                data.RetrieveKeysForCount = false;

				AttachToEntityListEvents(data, attach);
			}
			return data;
		} // end of SetupDataSource()

		/// <summary>
		/// Given the mapped address of a node, returns the node info for that
		/// node.
		/// </summary>
		/// <param name="address">Mapped address.</param>
		/// <returns>Node info, or null for an invalid address.</returns>
		protected SageTreeNodeInfo GetNodeInfo(int[] address)
		{
			SageTreeNodeInfo nodeInfo = null;

			if (address != null)
			{
				nodeInfo = new SageTreeNodeInfo(address);
				GetNodeInfo(nodeInfo);
			}

			return nodeInfo;
		} // end of GetNodeInfo()

        // use this method when the list is about to be used for any of the find methods...f you want
        // to use the one already set on the collection don't call this method in the function
        private ZenvatoEntityList GetListSortedById(ZenvatoEntityList list)
        {
            ZenvatoEntityList newList = list;
            if (list is Zenvato.BusinessLogic.Collections.MiniJobList)
            {

                if (!(list as Zenvato.BusinessLogic.Collections.MiniJobList).Filter.SortOrders[0].Property.ToString().Equals(MiniJobProperty.ID.ToString()))
                    newList = m_jobs;
            }

            return newList;
        }

		/// <summary>
		/// Given a valid node info structure with the level and index set,
		/// calculates the remaining info for that node.
		/// </summary>
		/// <param name="node">Node information structure.</param>
		public void GetNodeInfo(SageTreeNodeInfo node)
		{
			// Use all specific node information when retrieving values. The specific node is 
			// specified with Level and Index properties.

			if (node == null || m_jobs == null || m_phases == null || m_costs == null)
				return;

			switch (node.Level)
			{
				case (int)TreeLevel.Job:
					// The index can be past the end while a grid cell resets itself, so the node
					// is left without values instead of throwing.
					if ((m_jobs.Count <= node.Index))  //when a control is reset in an overriden OnLostFocus they will try to load the value of the currentcellgreid where only the 
					// job column is seetup and when you call GetValue for subsequent columns it will try to read out a non-existent list, if this is the case, just return and don't 
					// load values for the control that is reseting itself
						return;

					MiniJob dbJob = m_jobs[node.Index];

					node.Values = new string[] { dbJob.ID, dbJob.Description, dbJob.CustomerId };
					// Column widths in percent for ID, description and customer (30 + 40 + 30 =
					// 100). Phases and cost codes leave the third column empty.
					node.PercentWidths = new int[] { 30, 40, 30 };
					// A job with phases gets the full phase list as children. childCount stays
					// unset when it has none, so GetFirstChildNode sees no children.
					if (dbJob.HasPhases)
						node.childCount = m_phases.Count;

					break;

				case (int)TreeLevel.Phase:
					if (m_phases.Count <= node.Index)
						return;
					{
						MiniPhase dbPhase = m_phases[node.Index];

						node.Values = new string[] { dbPhase.ID, dbPhase.Description, "" };
						node.PercentWidths = new int[] { 30, 40, 30 };

                        if (dbPhase.HasCostCodes)
                            node.childCount = m_costs.Count;
					}
					
					break;
				case (int)TreeLevel.CostCode:
					if (m_costs.Count <= node.Index)
						return;
					{
						MiniCostCode dbCost = m_costs[node.Index];

						node.Values = new string[] { dbCost.ID, dbCost.Description, "" };
						node.PercentWidths = new int[] { 30, 40, 30 };
					}
					break;
			}
		} // end of GetNodeInfo()

        #endregion // Protected methods Methods

		#region ISageTreeDataSource implementation

        /// <summary>
        /// The number of root nodes (i.e., the number of jobs).
        /// </summary>
		public int RootNodeCount
		{
			get
			{
				if (m_jobs != null)
				{
					return m_jobs.Count;
				}
				return 0;
			}
		} // end of RootNodeCount property

        public BillingMethodTypes[] BillingMethodFilter
        {
            get
            {
                return m_billingMethodFilter;
            }
            set
            {
                m_billingMethodFilter = value;

                // force reset;
                m_jobs = null;
                CreateDataSource();
            }
        }

        public int SortableColumnCount
        {
            get { return s_sortableColumnCount; }
        }

        /// <summary>
        /// Locates the next node containing the specified search text
        /// beginning at the specified node.
        /// </summary>
        /// <param name="currentNode">Node info structure for the current 
        /// node. This node will not be tested for a match.</param>
        /// <param name="searchText">Search text.</param>
        /// <param name="caseSensitive">Whether the search is case-sensitive.</param>
        /// <returns>Node info structure for the first node containing the 
        /// specified search text, or null if no node is found.</returns>
        public SageTreeNodeInfo FindNextNodeWithText(SageTreeNodeInfo currentNode, string searchText, bool caseSensitive)
        {
            // Search results carry only an address. Values are filled in before returning so the
            // caller can display the node.
            SageTreeNodeInfo nodeContainingText = FindNextNodeWithText(currentNode, searchText, caseSensitive, false);
            if (nodeContainingText != null && nodeContainingText.Values == null)
            {
                GetNodeInfo(nodeContainingText);
            }

            return nodeContainingText;
        }

		/// <summary>
		/// Given a node info structure, return the node info structure for the 
		/// parent node. This method assumes that the node info structure passed
		/// in has the address in all cases, but not necessarily any other node 
		/// information available.
		/// </summary>
		/// <param name="currentNode">Node info structure for the current node.</param>
		/// <returns>Node info structure for the parent node, or null if the
		/// parent node does not exist.</returns>
		public SageTreeNodeInfo GetParentNode(SageTreeNodeInfo currentNode)
		{
			SageTreeNodeInfo parentNode = null;
			// A root address has one element, so it has no parent and null is returned.
			if (currentNode != null && currentNode.Address.Length > 1)
			{
				// Make a copy of the address, minus the last element. This represents
				// the parent node's address.
				int[] parentAddress = new int[currentNode.Address.Length - 1];
				for (int i = 0; i < parentAddress.Length; ++i)
				{
					parentAddress[i] = currentNode.Address[i];
				}

				parentNode = GetNodeInfo(parentAddress);
			}

			return parentNode;
		} // end of GetParentNode()

		/// <summary>
		/// Given a node info structure, return the node info for the next sibling 
        /// node. This method assumes that the node info structure passed
		/// in has the address in all cases, but not necessarily any other node 
		/// information available.
		/// </summary>
		/// <param name="currentNode">Node info structure for the current node.</param>
		/// <returns>Node info structure for the next sibling node, or null if no
		/// next sibling exists.</returns>
		public SageTreeNodeInfo GetNextSiblingNode(SageTreeNodeInfo currentNode)
		{
			SageTreeNodeInfo nextSiblingNode = null;
			SageTreeNodeInfo parentNode = GetParentNode(currentNode);
			if (parentNode == null)
			{
				// The current node is at the root level.
				if (currentNode.Index < RootNodeCount - 1)
				{
					nextSiblingNode = GetNodeInfo(new int[] { currentNode.Address[0] + 1 });
				}
			}
			else if (currentNode.Index < parentNode.childCount - 1)
			{
                int[] nextSiblingAddress = new int[currentNode.Address.Length];
                currentNode.Address.CopyTo(nextSiblingAddress, 0);
                nextSiblingAddress[nextSiblingAddress.Length - 1] = currentNode.Index + 1;

				nextSiblingNode = GetNodeInfo(nextSiblingAddress);
			}

			return nextSiblingNode;
		} // end of GetNextSiblingNode()

		/// <summary>
		/// Given a node info structure, return the node info for the previous 
		/// sibling node. This method assumes that the node info structure passed
		/// in has the address in all cases, but not necessarily any other node 
		/// information available.
		/// </summary>
		/// <param name="currentNode">Node info structure for the current node.</param>
		/// <returns>Node info structure for the previous sibling node, or null 
		/// if no previous sibling exists.</returns>
		public SageTreeNodeInfo GetPreviousSiblingNode(SageTreeNodeInfo currentNode)
		{
			return null;
		} // end of GetPreviousSiblingNode()

		/// <summary>
		/// Given a node info structure, return the node info structure for the 
		/// first child node. This method assumes that the node info structure 
		/// passed in has the address in all cases, but not necessarily any other 
		/// node information available.
		/// </summary>
		/// <param name="currentNode">Node info structure for the current node.
		/// This will be null if you want to return the root node.</param>
		/// <returns>Node info structure for the first child node, or null if the
		/// child node does not exist.</returns>
		public SageTreeNodeInfo GetFirstChildNode(SageTreeNodeInfo currentNode)
		{
			SageTreeNodeInfo firstChildNode = null;

			if (currentNode == null)
			{
				if (m_jobs.Count > 0)
				{
					firstChildNode = GetNodeInfo(new int[] { 0 });
				}
			}
			else if (currentNode.childCount > 0)
			{
				// The new last slot defaults to 0 in a new int array, which points at the first
				// child.
				int[] firstChildAddress = new int[currentNode.Address.Length + 1];
                currentNode.Address.CopyTo(firstChildAddress, 0);
				firstChildNode = GetNodeInfo(firstChildAddress);
			}

			return firstChildNode;
		} // end of GetFirstChildNode()

		/// <summary>
		/// Given a node info structure and a traversal order, return the node
		/// info structure for the next node in the tree, as defined by the 
		/// specified traversal order. This method assumes that the node info 
		/// structure passed in has the address in all cases, but not necessarily
		/// any other node information available, unless it is passed null in 
		/// which case the first node to visit is returned.
		/// </summary>
		/// <param name="currentNode">Node info structure for the current node.</param>
		/// <param name="traversalOrder">The tree traversal order.</param>
		/// <returns>Node info structure for the next node to visit as defined 
		/// by the traversal order, or null if no next node exists.</returns>
		public SageTreeNodeInfo Traverse(SageTreeNodeInfo currentNode, TreeTraversalOrder traversalOrder)
		{
			// Returns nodes in depth-first pre-order: the node, its children, then its next
			// sibling, climbing to ancestors' siblings when a branch ends.
			if (RootNodeCount == 0)
				return null;
			
			SageTreeNodeInfo nextNode = null;

			if (currentNode == null)
			{
				nextNode = GetNodeInfo(new int[] { 0 });
			}
			else
			{
				// The next node is determined by the traversal order. We should never get
				// TreeTraversalOrder.Level traversal orders, because such a traversal doesn't make
				// sense with this tree data provider. So we'll only bother with TreeTraversalOrder.Preorder (depth first).
				switch (traversalOrder)
				{
					case TreeTraversalOrder.Preorder:
						{
							// First check for a child.
							nextNode = GetFirstChildNode(currentNode);

							// If there are no children, then check for a sibling.
							if (nextNode == null)
							{
								nextNode = GetNextSiblingNode(currentNode);
							}

							// If there are no children or siblings, then go up the tree and look for a
							// sibling at an earlier level.
							while(nextNode == null)
							{
								currentNode = GetParentNode(currentNode);
								if (currentNode == null)
								{
									// currentNode was at the root level, so no next sibling. We're done.
									break;
								}
								nextNode = GetNextSiblingNode(currentNode);
							}
						}
						break;
				}
			}

			return nextNode;
		} // end of Traverse()

		/// <summary>
		/// Sort the tree.
		/// </summary>
		/// <param name="sortIndex">The index for the column to sort on.</param>
		/// <param name="sortDir">Sort direction.</param>
		public void Sort(int sortIndex, PropertySortDirection sortDir)
		{
			// Only job sorting is offered: column 0 sorts by ID and column 1 by description. The
			// other property is always the ascending tiebreaker.
			switch(sortIndex) 
			{
				case 0:
                    m_jobs.Filter.SortOrders.Clear();
                    m_jobs.Filter.SortOrders.Add(new PropertySortOrder(MiniJobProperty.ID, sortDir));
                    m_jobs.Filter.SortOrders.Add(new PropertySortOrder(MiniJobProperty.Description, PropertySortDirection.Ascending));
					break;
				case 1:
                    m_jobs.Filter.SortOrders.Clear();
                    m_jobs.Filter.SortOrders.Add(new PropertySortOrder(MiniJobProperty.Description, sortDir));
                    m_jobs.Filter.SortOrders.Add(new PropertySortOrder(MiniJobProperty.ID, PropertySortDirection.Ascending));
					break;
			} // end of switch(...)

			m_jobs.Refresh();
            // When jobs are not sorted by ID, an ID-to-row map is rebuilt so FindValue can
            // translate positions. When sorted by ID the map is dropped, because positions already
            // agree.
            if(!(m_jobs.Filter.SortOrders[0].Property.ToString().Equals(MiniJobProperty.ID.ToString())))
            {
                m_jobs.Refresh();
                m_jobsIDIndexMap = new Dictionary<string, int>();

                for (int i = 0; i < m_jobs.Count; ++i)
                    m_jobsIDIndexMap[m_jobs[i].ID] = i;
            }
            else
                m_jobsIDIndexMap = null;

			// Phases and cost codes keep their ID order. They are refreshed so they stay in step
			// with the reloaded job list.
			m_phases.Refresh();
			m_costs.Refresh();
		} // end of Sort()

        /// <summary>
        /// Given the full(i.e. ID) of a node, this method returns the mapped address to that
        /// node.
        /// </summary>
        /// <param name="value">The string value of a cost code,phase and/or a job ID.
        /// So, "101" "101,4" or "101,4,6" are all possible values.</param>
        /// <param name="allowPartialMatch">if the string can be a partial costcode,phase and/or job string then set it to true,"10" and "10,4,6" are both possible strings.</param>
        /// <param name="caseSensitive">if the string passed in needs to be a case-sensitive match then set this to true</param>
        /// <returns>The mapped address of the searched Cost Code/phase node or null if there isn't a mapped address corresponding to the
        /// passed-in full ID.</returns>
        public int[] findNode(string value, bool allowPartialMatch, bool caseSensitive)
        {
            int[] returnAddress = null;

            if (!string.IsNullOrEmpty(value))
            {
                List<int> address = new List<int>();
                int foundIndex = -1;

                string[] items = value.Split(',');

                if (items.Length > 0)
                {

                    foundIndex = FindValue(m_jobs, items[0], items.Length == 1 ? allowPartialMatch : false, caseSensitive);

                    if (foundIndex > -1)
                    {
                        address.Add(foundIndex);
                        if (items.Length > 1)
                        {
                            if (!m_jobs[foundIndex].HasPhases)
                            {
                                address.Clear();
                            }
                            else
                            {
                                foundIndex = FindValue(m_phases, items[1], items.Length == 2 ? allowPartialMatch : false, caseSensitive);

                                if (foundIndex > -1)
                                {
                                    address.Add(foundIndex);
                                    if (items.Length > 2)
                                    {
                                        if (!m_phases[foundIndex].HasCostCodes)
                                        {
                                            address.Clear();
                                        }
                                        else
                                        {
                                            foundIndex = FindValue(m_costs, items[2], items.Length == 3 ? allowPartialMatch : false, caseSensitive);

                                            if (foundIndex > -1)
                                            {
                                                address.Add(foundIndex);    
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (address.Count > 0)
                    returnAddress = address.ToArray();

            }

            return returnAddress;
        }

        protected string GetID(MiniJobList list, int index)
        {
            if (list.Count > index)
                return list[index].ID;
            
            return null;
        }

        protected string GetID(MiniPhaseList list, int index)
        {
            if (list.Count > index)
                return list[index].ID;
            
            return null;
        }

        protected string GetID(MiniCostCodeList list, int index)
        {
            if (list.Count > index)
                return list[index].ID;
            
            return null;
        }

        protected string GetID(ZenvatoEntityList list, int index)
        {
            if (list.Count > index)
                if (list is MiniJobList)
                    return GetID(list as MiniJobList, index);
                else if (list is MiniPhaseList)
                    return GetID(list as MiniPhaseList, index);
                else if (list is MiniCostCodeList)
                    return GetID(list as MiniCostCodeList, index);
            
            return null;
        }

        /// <summary>
        /// Compare an element's value with the search value.
        /// With allowPartialMatch being true the elementValue is trimmed to the searchValue's length
        /// when the searchValue is shorter.
        /// </summary>
        /// <param name="elementValue">The value off a list.</param>
        /// <param name="searchValue">The value being searched for.</param>
        /// <returns>
        ///  0 if they are the same,
        /// a negative value if the elementValue is less than the searchValue, or if only one of them is empty and the elementValue is not null,
        /// a positive value if the elementValue is greater than the searchValue, or if only the elementValue is null
        /// </returns> 
        protected int CompareElement(string elementValue, string searchValue, bool allowPartialMatch, bool caseSensitive)
        {
            int compareResult = -1;

            if (!string.IsNullOrEmpty(elementValue) && !string.IsNullOrEmpty(searchValue))
            {
                if (allowPartialMatch)
                {
                    // if the search value is shorter than the element then trim the element value to the same size
					if (searchValue.Length < elementValue.Length)
                        elementValue = elementValue.Substring(0, searchValue.Length);
                }

                StringComparison comp = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

                compareResult = string.Compare(elementValue, searchValue, comp);
            }
            //at least one of them is null or empty
            else if (elementValue == searchValue)
            {
                compareResult = 0;
            }
            else if (elementValue == null)
            {
                compareResult = 1;
            }

            return compareResult;
         }


        /// <summary>
        /// Binary search by ID, which assumes idList is in ascending ID order. The exact search
        /// never allows partial matches. If it fails, guess is left where the value would be
        /// inserted, and only that one element is tried as a prefix match. Example: IDs "100",
        /// "101", "205" and a search for "10": the exact search ends at index 0, and "100" cut to
        /// "10" matches there.
        /// </summary>
        protected int FindValue(ZenvatoEntityList list, string value, bool allowPartialMatch, bool caseSensitive)
        {
            int addr = -1;

            ZenvatoEntityList idList = GetListSortedById(list);

            int min = 0;
            // An empty list gives max = -1, so the loop does not run. The later bounds check on
            // guess keeps the partial test off an empty list.
            int max = list.Count - 1;
            int guess = min + (max - min) / 2;
            int comp = 0;

            while (min <= max)
            {
                comp = CompareElement(GetID(idList, guess), value, false, caseSensitive);
                
                if (comp > 0)
                    max = guess - 1;
                else if (comp < 0)
                    min = guess + 1;
                else
                {
                    addr = guess;
                    break;
                }

                guess = min + (max - min) / 2;
            }

            if (allowPartialMatch && addr == -1 && guess >= 0 && guess < idList.Count)
            {
                comp = CompareElement(GetID(idList,guess), value, allowPartialMatch, caseSensitive);
                if (comp == 0)
                    addr = guess;
            }

            // The search ran on an ID-sorted list, so the found position is converted to the row's
            // place in the displayed order through m_jobsIDIndexMap.
            if ((!object.ReferenceEquals(idList, list)) && addr != -1)
            {
                if (idList is Zenvato.BusinessLogic.Collections.MiniJobList)
                {
                    MiniJob selectedJobEntity = (idList as Zenvato.BusinessLogic.Collections.MiniJobList)[addr];
                    addr = m_jobsIDIndexMap[selectedJobEntity.ID];
                }
            }

            return addr;
        }

        /// <summary>
        /// Given the mapped address of a node, returns the full value
        /// of that node.
        /// </summary>
        /// <param name="node"></param>
        /// <returns>The full value of the node.</returns>
        /// <remarks>
        /// This is used by SageTreeView to return the full value 
        /// based on the address, i.e. the job, phase and cost code IDs separated by commas.
        /// </remarks>
        public string GetFullValue(SageTreeNodeInfo node)
        {
            StringBuilder fullValue = new StringBuilder();
            // Address slot 0 is the job, slot 1 the phase and slot 2 the cost code. An
            // out-of-range index adds nothing for that slot but still leaves its comma.
            if (node != null && node.Address != null && node.Address.Length > 0)
            {
                int index = 0;
                foreach (int i in node.Address)
                {
                    if (fullValue.Length > 0)
                        fullValue.Append(",");

                    switch (index)
                    {
                        case 0:
                            {
                                if (m_jobs.Count > i)
                                {
                                    MiniJob dbJob = m_jobs[i];

                                    fullValue.Append(dbJob.ID);
                                }
                                
                                break;
                            }
                        case 1:
                            {
                                if (m_phases.Count > i)
                                {
                                    MiniPhase dbPhase = m_phases[i];

                                    fullValue.Append(dbPhase.ID);
                                }

                                break;
                            }
                        case 2:
                            {
                                if (m_costs.Count > i)
                                {
                                    MiniCostCode dbCost = m_costs[i];

                                    fullValue.Append(dbCost.ID);
                                }
                                break;
                            }
                    }

                    index++;
                }
            }

            return fullValue.ToString();
        }
		#endregion // ISageTreeDataSource implementation



		#region implementation of ISageTreeDataSource.Updated event

		/// <summary>
		/// Raised when the data source has been updated. For example,
		/// if new nodes or items are added to the data source.
		/// </summary>
		public event EventHandler Updated
		{
			add
			{
                // CombineUnique keeps a handler from being added twice, so it runs once per change
                // even if subscribed again.
                m_UpdatedEvent = SafeDelegate.CombineUnique(m_UpdatedEvent, value);
            }
			remove
			{
				m_UpdatedEvent = SafeDelegate.Remove(m_UpdatedEvent, value);
			}
		} // end of Updated event 
		#endregion // implementation of ISageTreeDataSource.Updated event

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.Name = "JobPhaseCostSDE";
			this.ResumeLayout(false);
		}

		#endregion // Component Designer generated code
	}
}
