using System;
using System.Collections.Generic;
using Bentley.DgnPlatformNET;


namespace Bentley.MstnPlatformNET.XDataTree
    {
    #region MoreEditMenuData

    public class ManagedEditMenuData
        {
        public int accelerator; /* where to put the "&" if it isn't explicitly specified. 0 if not specified */
        public int priority; /* when used to prioritize, these will be set to a default value of 700 (the no priority value) */
        public String label; /* text of the menu item */
        public Boolean enabled;
        public byte mark;
        public UInt64 commandNumber; /* command number for SItem or SIconLabel */
        public String commandTask; /* task name for SItem or SIconLabel */
        public String unparsed; /* the unparsed data. Useful if the item isn't recognized. */
        public UInt32 rscType; /* for icons, this is the resource type */
        public UInt32 iconType; /* for icons, there are three kinds: task, rscID, and name */
        public Int32 iconId; /* for icons, if the iconType is rscType and this is non-zero, then this is the resource ID. If zero, use iconName. */
        public String iconName; /* for icons, if iconType is rscType with Id==0, or iconType is IconName, this is the name of the file */
        public String iconTask;

        /* for icons, if iconType is task, this is the containing task. If
                                      the iconType is rscType, this is maybe the containing task.
                                      If the iconType is sName, this is void. */
        public String applicationArg;
        public List<ManagedEditMenuData> childItems; /* children of the menu structure */

        public ManagedEditMenuData()
            {
            this.accelerator = 0;
            this.priority = 700;
            this.label = String.Empty;
            this.enabled = true;
            this.mark = 0;
            this.commandNumber = 0;
            this.commandTask = String.Empty;
            this.unparsed = String.Empty;
            this.iconType = (uint) StringProcessing.MenuIconType.None;
            this.iconId = 0;
            this.rscType = 0;
            this.iconName = String.Empty;
            this.iconTask = String.Empty;
            this.childItems = null;
            this.applicationArg = null;
            }
        }

    #endregion



    #region HiddenToolData

    public class HiddenToolData
        {
        public string task;
        public int rscType;
        public int rscId;

        public HiddenToolData(string task, int rscType, int rscId)
            {
            this.task = task;
            this.rscType = rscType;
            this.rscId = rscId;
            }

        public HiddenToolData()
            {
            this.task = null;
            this.rscType = 0;
            this.rscId = 0;
            }
        }

    #endregion
    }
