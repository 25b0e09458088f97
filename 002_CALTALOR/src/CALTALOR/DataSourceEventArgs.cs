/*
 * Event data telling handlers which named data source was added, is being removed, or has been
 * removed; both values are fixed at construction and can only be read.
 */
using System;

namespace CALTALOR
{
    public class DataSourceEventArgs : EventArgs
    {
        public enum DataSourceAction
        {
            Add,
            Removing,
            Removed
        }

        private DataSourceAction _action;
        private string _name;

        public DataSourceEventArgs(DataSourceAction action, string name)
        {
            _action = action;
            _name = name;
        }

        public DataSourceAction Action
        {
            get
            {
                return _action;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }
    }
}
