/*
 * Fills WinForms combo boxes with state lists fetched from the StateData access object, and looks
 * up full state names through it. Each load replaces the held list, binds it to the given combo
 * and leaves nothing selected. Failures during a load are shown in a message box rather than
 * thrown. Dispose releases the data object and clears the field, so it must come after the last
 * load or lookup.
 */
namespace BrabeRen.BusinessLogic
{
    #region Usings

    using System;
    using System.Windows.Forms;

    using BrabeRen.BusinessEntities;
    using BrabeRen.DataAccess;
    using global::HelperClasses;

    #endregion

    /// <summary>
    /// State Logic class
    /// </summary>
    public class StateLogic : IDisposable
    {
        #region Variable Declarations

        /// <summary>
        /// States
        /// </summary>
        private SortableBindingList<StateEntity> _states;
        /// <summary>
        /// The state data access object
        /// </summary>
        private StateData _stateData = new StateData();

        #endregion

        #region Public Methods

        /// <summary>
        /// Load a combo with Australian states
        /// </summary>
        /// <param name="combo"></param>
        public void LoadAustralianStateCombo(ComboBox combo)
        {
            try
            {
                // Each load replaces the list held in _states with the one that is about to be
                // bound to the combo.
                _states = _stateData.GetAustralianStates();
                // The display and value members are set first, so they are in place when the list
                // is bound.
                combo.DisplayMember = "StateAbbreviation";
                combo.ValueMember = "StateAbbreviation";
                combo.DataSource = _states;
                // Clears the selection so the first state in the list is not shown as chosen after
                // binding.
                combo.SelectedItem = null;
            }
            catch (Exception ex)
            {
                // The error is shown, not rethrown, so the caller carries on and the combo may be
                // left unbound or only partly set up.
                MessageBox.Show(ex.Message, "LoadStateCombo");
            }
        }

        /// <summary>
        /// Load the state combo
        /// </summary>
        /// <param name="combo"></param>
        public void LoadStateCombo(ComboBox combo)
        {
            try
            {
                _states = _stateData.GetStates();
                // Unlike the Australian list, these entries both show and return the full state
                // name.
                combo.DisplayMember = "StateFull";
                combo.ValueMember = "StateFull";
                combo.DataSource = _states;
                combo.SelectedItem = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "LoadStateCombo");
            }
        }

        /// <summary>
        /// Get the full state name
        /// </summary>
        /// <param name="stateAbbreviation"></param>
        /// <returns></returns>
        public string GetStateName(string stateAbbreviation)
        {
            try
            {
                // Errors from the lookup reach the caller unchanged.
                return _stateData.GetStateName(stateAbbreviation);
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose resources
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check and the reset make a second call to Dispose do nothing.
                if (_stateData != null)
                {
                    _stateData.Dispose();
                    _stateData = null;
                }
            }
        }
        #endregion
    }
}
