using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace MultiRegistration.ViewModels.General
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged by name, or by a lambda naming the property
    /// so that renaming it cannot leave a stale string behind.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }
}
