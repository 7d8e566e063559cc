using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Csla;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;

namespace ValviVik.PrireZa.BOL.Options
{
  /// <summary>
  /// Keeps the list of items for the Control SetUp/Options.
  /// </summary>
  [Serializable]
  public class OptionTreeObjectList : TransactionalObjectBusinessList<OptionTreeObjectList, OptionTreeObject>
  {
    #region Methods

    /// <summary>Retrieve the list of transactions</summary>
    protected override void DataPortal_Fetch(object criteria)
    {
      // List-changed events stay off while nodes are added so bound views see one refresh; the
      // finally restores them even when loading throws.
      try
      {
        RaiseListChangedEvents = false;

        // setup default parameters
        var type = OptionManager.CategoryType.Configuration;
        // A null criteria falls back to Configuration; any criteria that is not a CategoryType is
        // rejected rather than guessed at.
        if (criteria != null)
        {
          if (criteria is OptionManager.CategoryType)
          {
            type = (OptionManager.CategoryType)criteria;
          }
          else
          {
            throw new ArgumentException();
          }
        }

        // Local options are built from several categories and filtered to local flags, so they
        // bypass the global settings cache reload.
        if (type != OptionManager.CategoryType.Local)
        {
          if (GlobalSettingsCache.Base.IsAnyExpired)
          {
            GlobalSettingsCache.Base.LoadCache(false);
          }

          LoadNodes(OptionManager.GetOptionList(type));
        }
        else
        {
          LoadLocalOptions();
        }
      }
      finally
      {
        RaiseListChangedEvents = true;
      }
    }

    /// <summary>Fetches the list based on type</summary>
    public static OptionTreeObjectList GetOptionList(OptionManager.CategoryType type)
    {
      // Init criteria based on type
      OptionTreeObjectList list = DataPortal.Fetch<OptionTreeObjectList>(type);

      // If it is a client side proxy (non-local), we need to take care of the Local Options
      string proxyName = ApplicationContext.DataPortalProxy;
      // With a remote data portal the fetch ran on the server, so options stored on this client
      // must be read again here; with the local proxy the fetch already read them on this machine.
      if (!"Local".Equals(proxyName))
      {
        list.ReadLocalOptions();
      }

      return list;
    }

    /// <summary>Reads the options that are stored on the client</summary>
    private void ReadLocalOptions()
    {
      foreach (OptionTreeObject node in this)
      {
        // Group headers carry no value, so only non-group local nodes are re-read.
        if (node.NodeData.OptionTypeFlag != OptionFlags.OIF_GROUP && node.IsLocal)
        {
          node.ReadValue();
        }
      }
    }

    /// <summary>
    /// Retrieve a list of options that don't violate any option restrictions and belong to the specified categoryType
    /// </summary>
    /// <param name="fDecide">The call out to decide if the node should be included</param>
    private IList<OptionInfo> GetApplicableNodes(OptionInfo[] optionList, Func<OptionInfo, bool> fDecide)
    {
      // The stack mirrors the indentation that AddNodes rebuilds, so a node's parent can be tested
      // before the node itself is kept.
      var stack = new Stack<OptionInfo>();
      OptionInfo prevInfo = null; // We use this to decide what the proper indentation is

      var optionNodes = new List<OptionInfo>(optionList.Length);
      int skipLevel = 0;

      foreach (OptionInfo info in optionList)
      {
        // A group starts a fresh tree, dropping whatever nesting the previous group left open.
        if (info.OptionTypeFlag == OptionFlags.OIF_GROUP)
        {
          stack.Clear();
          stack.Push(info);
        }
        else
        {
          if ((info.Flags & OptionFlags.OIF_INDENT) != 0)
          {
            // Indent makes the previous option the new parent; an indent on the very first
            // non-group entry would push null and fDecide would then receive null.
            stack.Push(prevInfo);
          }
          else if ((info.Flags & OptionFlags.OIF_OUTDENT) != 0)
          {
            // Outdent never pops the bottom entry, so the group stays the root of its options.
            if (stack.Count > 1)
            {
              stack.Pop();
            }
          }
          else if ((info.Flags & OptionFlags.OIF_RESETINDENT) != 0)
          {
            AdjustStack(stack, 1);
          }

          if (info.OptionTypeFlag == OptionFlags.OIF_SUBGROUP)
          {
            stack.Push(info);
          }
        }

        prevInfo = info;

        // If we are in skip mode, see if we reached the required level
        if (stack.Count > 0)
        {
          // Leaving the rejected parent's level (stack shrank to or below skipLevel) ends skip
          // mode.
          if (skipLevel >= stack.Count)
          {
            skipLevel = 0;
          }

          // When the current parent fails fDecide, everything below it is hidden until the stack
          // drops back under that depth. Example: a rejected subgroup at depth 2 sets skipLevel 2,
          // and skipping lasts until a reset or outdent brings the depth to 2 or less.
          if (skipLevel == 0 && !fDecide(stack.Peek()))
          {
            // We are skipping all the child nodes of the one that is top in the stack
            skipLevel = stack.Count;
          }
        }

        // Filter by custom logic ...
        if (skipLevel <= 0 && fDecide(info))
        {
          optionNodes.Add(info);
        }
      }

      return optionNodes;
    }

    /// <summary>Makes sure the stack has exactly the specified number of levels</summary>
    private static void AdjustStack<T>(Stack<T> s, int nLevel)
    {
      while (s.Count > nLevel)
      {
        s.Pop();
      }
    }

    private OptionFlags GetDatabaseFlags()
    {
      WelsaZa.Provider dbType = ContextHelper.DatabaseType;
      // Starts with no database bit; every supported provider overwrites it, others throw below.
      var dbFlags = (OptionFlags)0;

      switch (dbType)
      {
        case WelsaZa.Provider.Oracle:
        case WelsaZa.Provider.OdbcOracle:
          dbFlags = OptionFlags.OIF_DB_ORACLE;
          break;
        case WelsaZa.Provider.MSSQL:
        case WelsaZa.Provider.SQLServer:
          dbFlags = OptionFlags.OIF_DB_MSSQL;
          break;
        case WelsaZa.Provider.Access:
          dbFlags = OptionFlags.OIF_DB_ACCESS;
          break;
        case WelsaZa.Provider.PostgreSql:
          // No database bit of its own: only the options for every database are shown.
          break;

        default:
          // Options are filtered by database bit, so an unmapped provider fails loudly instead of
          // showing options for the wrong database.
          throw new InvalidOperationException("Unsupported database type: " + dbType);
      }

      return dbFlags;
    }

    /// <summary>
    /// Creates individual -tree option objects-
    /// </summary>
    private void LoadNodes(OptionInfo[] optionList)
    {
      bool isEnter = ContextHelper.IsEnterprise;
      OptionFlags dbFlags = GetDatabaseFlags();

      IList<OptionInfo> optionNodes;
      // Enterprise installs keep enterprise-only options but still apply the database-flag
      // test.
      if (!isEnter)
      {
        optionNodes = GetApplicableNodes(optionList, x => (isEnter || !x.IsEnterprise) && 
          ((x.Flags & OptionFlags.OIF_DB_MASK) == 0 || 
          (((x.Flags & OptionFlags.OIF_DB_MASK) & dbFlags) != 0)));
      }
      else
      {
        optionNodes = GetApplicableNodes(optionList, x => (x.Flags & OptionFlags.OIF_DB_MASK) == 0 || 
          (((x.Flags & OptionFlags.OIF_DB_MASK) & dbFlags) != 0));
      }

      // Create nodes and add to the list
      AddNodes(optionNodes, 1);
    }

    /// <summary>
    /// Creates tree-option objects and adds them to the current collection
    /// </summary>
    private int AddNodes(IEnumerable<OptionInfo> list, int nID)
    {
      // Remembered so an indented option can take the previous option as its parent.
      var prevOption = 0; // nID of the previous option we added

      var stack = new Stack<int>();

      foreach (OptionInfo info in list)
      {
        OptionTreeObject node = DataPortal.Fetch<OptionTreeObject>(info);

        node.InitializeInstanceBusinessRules();

        // NodeIDs are sequential from nID; the return value is the next free ID so later sections
        // continue the numbering without clashes.
        node.NodeID = nID++;
        node.ParentList = this;

        if (info.OptionTypeFlag == OptionFlags.OIF_GROUP)
        {
          // Groups are roots; ParentNodeID 0 is what AddLocalSection looks for when re-parenting.
          node.ParentNodeID = 0;
          stack.Clear();
          stack.Push(node.NodeID);
        }
        else
        {
          if ((info.Flags & OptionFlags.OIF_INDENT) != 0)
          {
            stack.Push(prevOption);
          }
          else if ((info.Flags & OptionFlags.OIF_OUTDENT) != 0)
          {
            if (stack.Count > 1)
            {
              stack.Pop();
            }
          }
          else if ((info.Flags & OptionFlags.OIF_RESETINDENT) != 0)
          {
            AdjustStack(stack, 1);
          }

          // Assumes a group came first; if the list begins with a non-group the stack is empty and
          // Peek throws.
          node.ParentNodeID = stack.Peek();

          if (info.OptionTypeFlag == OptionFlags.OIF_SUBGROUP)
          {
            stack.Push(node.NodeID);
          }
        }

        prevOption = node.NodeID;

        this.Add(node);

        // Now still Readonly
        node.ReadValue();
      }

      return nID;
    }

    /// <summary>Creates special "Local options" section</summary>
    private void LoadLocalOptions()
    {
      // Each section continues numbering from the last free ID. Example: if Configuration uses IDs
      // 1 to 10 and its header takes 11, Ordering starts at 12.
      int nCounter = AddLocalSection(OptionManager.CategoryType.Configuration, "IDS_CONFIGURATIONOPTIONS", 1);
      nCounter = AddLocalSection(OptionManager.CategoryType.Ordering, "IDS_ORDERINGOPTIONS", nCounter);
      if (ContextHelper.IsPMLicensed)
      {
        nCounter = AddLocalSection(OptionManager.CategoryType.PM, "IDS_PMOPTIONS", nCounter);
      }
      nCounter = AddLocalSection(OptionManager.CategoryType.Performance, "IDS_PERFORMANCEOPTIONS", nCounter);

      // Do we have transaction duration options ...
      OptionTreeObject parentNode = this.FirstOrDefault(x => x.NodeData.LabelResourceID == "IDS_OPTIONS_TRANSACTIONDURATION");
      // Duration options are attached by hand under the duration node, because IsExtraNode may
      // exclude them from the filtered list.
      if (parentNode != null)
      {
        OptionInfo[] optionList = OptionManager.GetOptionList(OptionManager.CategoryType.Performance);

        OptionTreeObject node;

        // get the option info for duration enable
        OptionInfo info = optionList.FirstOrDefault(x => x.LabelResourceID == "IDS_OPTIONS_TRANSACTION_ENABLE");
        if (info != null)
        {
          node = InitNode(info, nCounter++);
          node.ParentNodeID = parentNode.NodeID;
          this.Add(node);
        }

        // get the option info for duration limit
        info = optionList.FirstOrDefault(x => x.LabelResourceID == "IDS_OPTIONS_TRANSACTION_LIMIT");
        if (info != null)
        {
          node = InitNode(info, nCounter++);
          node.ParentNodeID = parentNode.NodeID;
          this.Add(node);
        }
      }
    }

    private int AddLocalSection(OptionManager.CategoryType type, string label, int nStart)
    {
      // Grab the count we had so far
      int nCount = Count;

      // Load the groups
      IEnumerable<OptionInfo> optionNodes = FilterLocalOptions(OptionManager.GetOptionList(type));
      // The section's nodes come first, so the header gets the first free ID after them.
      int nLast = AddNodes(optionNodes, nStart);

      // Retrieve the node we just added
      var group = new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_LOCAL, label, string.Empty, string.Empty);
      OptionTreeObject node = InitNode(group, nLast++);

      // Reset our top level nodes to the offset of the newly created node
      for (int i = nCount; i < Count; i++)
      {
        // Only roots added by this section (index from nCount on) are moved under the new header;
        // earlier sections keep their parents.
        if (this[i].ParentNodeID == 0)
        {
          this[i].ParentNodeID = node.NodeID;
        }
      }

      // Add our group to the list
      this.Add(node);
      return nLast;
    }

    /// <summary>Create a non-tree node</summary>
    private OptionTreeObject InitNode(OptionInfo group, int nLast)
    {
      OptionTreeObject node = DataPortal.Fetch<OptionTreeObject>(group);

      node.InitializeInstanceBusinessRules();
      node.NodeID = nLast;
      node.ParentList = this;
      // Starts as a root; callers re-parent it where needed.
      node.ParentNodeID = 0;

      node.ReadValue();
      return node;
    }

    /// <summary>
    /// Determine our local options while filtering-out stuff we should hide (e.g. enterprise-only, not working with specific DB, etc.)
    /// </summary>
    private IEnumerable<OptionInfo> FilterLocalOptions(OptionInfo[] optionList)
    {
      bool isEnter = ContextHelper.IsEnterprise;
      OptionFlags dbFlags = GetDatabaseFlags();

      return GetApplicableNodes(optionList, x =>
        (isEnter || !x.IsEnterprise) &&
        ((x.Flags & OptionFlags.OIF_DB_MASK) == 0 || ((x.Flags & OptionFlags.OIF_DB_MASK) & dbFlags) != 0) &&
        ((x.Flags & (OptionFlags.OIF_LOCAL | OptionFlags.OIF_LOCALONLY)) != 0) &&
        !IsExtraNode(x));
    }

    /// <summary>
    /// Decide if it should be an extra node
    /// </summary>
    private bool IsExtraNode(OptionInfo x)
    {
      // Extra nodes are excluded from the filtered local list; auto-purchase always, transaction
      // duration only when the global setting is on.
      bool flag = false;

      if (x.LabelResourceID == "IDS_OPTIONS_AUTOPURCHASE")
      {
        flag = true;
      }
      else if (x.LabelResourceID == "IDS_OPTIONS_TRANSACTIONDURATION")
      {
        flag = GlobalSettingsCache.Get("Advanced", "TransactionDurationGlobal", false);
      }

      return flag;
    }
    #endregion
  }
}
