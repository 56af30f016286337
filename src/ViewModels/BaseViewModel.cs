/*
 * Gives view models and bindable models one change-notice helper. SetProperty stores a value and
 * raises PropertyChanged only when the value differs, and returns whether it changed so callers
 * can react.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Translation.ViewModels
{
    /// <summary>
    /// Tells bound views when a property changes.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Uses the type's default equality, so for reference types like Language the same
            // reference counts as no change.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// The caller's member name is filled in by the compiler, so a property setter needs no
        /// name argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
