/*
 * Builds the read-only display data for one cluster from its groups: an id, the group count, a
 * comma-separated name line and a tooltip with one group name per line. All values are computed
 * once in the constructor and never change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MultiRegistration.ViewModels.General;

namespace MultiRegistration.ViewModels
{
    class ClusterViewModel : ViewModelBase
    {
        private readonly uint _id;
        private readonly int _numberOfGroups;
        private readonly string _displayName;
        private readonly string _tooltip;

        public ClusterViewModel(uint id, IEnumerable<GroupViewModel> groups)
        {
            _id = id;
            // groups is enumerated twice, here and in the loop, so it must yield the same items
            // both times.
            _numberOfGroups = groups.Count();

            var tooltipTemp = new StringBuilder();
            var displayNameTemp = new StringBuilder();
            foreach (var group in groups)
            {
                tooltipTemp.Append(string.Format("{0}\n", group.Name));
                displayNameTemp.Append(string.Format("{0}, ", group.Name));
            }

            // Trailing separators are cut: groups A and B give tooltip "A\nB" and display name "A,
            // B"; no groups give two empty strings and "(0)".
            if (tooltipTemp.Length > 0)
                tooltipTemp.Length -= 1;
            if (displayNameTemp.Length > 2)
                displayNameTemp.Length -= 2;

            _tooltip = tooltipTemp.ToString();
            _displayName = displayNameTemp.ToString();
        }

        public uint Id
        {
            get { return _id; }
        }
        public int NumberOfGroups
        {
            get { return _numberOfGroups; }
        }

        public string DisplayNumberOfGroups
        {
            get { return string.Format("({0})", NumberOfGroups); }
        }

        public string DisplayName
        {
            get { return _displayName; }
        }

        public string Tooltip
        {
            get { return _tooltip; }
        }
    }    
}
