// Stand-in for SimpleMvvmToolkit's ViewModelBase<TViewModel>, which NuGet does not serve: the
// change notification that PDFCombiner's view models and models call, and nothing else.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace SimpleMvvmToolkit
{
    /// <summary>
    /// Base class that raises PropertyChanged for a property named by an expression.
    /// </summary>
    public abstract class ViewModelBase<TViewModel> : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised after a property has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the name of the property that the expression reads,
        /// for example <c>m => m.Progress</c> gives "Progress".
        /// </summary>
        protected void NotifyPropertyChanged<TResult>(Expression<Func<TViewModel, TResult>> property)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
            }
        }
    }
}
