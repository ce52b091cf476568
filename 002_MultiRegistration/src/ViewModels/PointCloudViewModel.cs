using MultiRegistration.ViewModels.General;

namespace MultiRegistration.ViewModels
{
    /// <summary>
    /// Immutable id and name pair of a point cloud, shown as one choice when applying a
    /// transformation.
    /// </summary>
    class PointCloudViewModel : ViewModelBase
    {
        private readonly uint _id;
        private readonly string _name;

        public PointCloudViewModel(uint id, string name)
        {
            _id = id;
            _name = name;
        }

        public uint Id { get { return _id; } }
        public string Name { get { return _name; } }
    }
}
