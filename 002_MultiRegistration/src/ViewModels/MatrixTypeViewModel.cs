/*
 * Holds an id and display name pair, both fixed at construction, for a matrix type shown in a
 * list.
 */
using MultiRegistration.ViewModels.General;

namespace MultiRegistration.ViewModels
{
    class MatrixTypeViewModel : ViewModelBase
    {
        private readonly uint _id;
        private readonly string _name;

        public MatrixTypeViewModel(uint id, string name)
        {
            _id = id;
            _name = name;
        }

        public uint Id { get { return _id; } }
        public string Name { get { return _name; } }
    }    
}
