using System;

namespace FreeFlow.Client {

    /// <summary>
    /// The Action class represents a single user Action that can be triggered to exit this workflow step.
    /// </summary>
    [Serializable]
    public class Action {

        UserActionType type;
        string name;

        internal Action(string name, string actionType) {
            this.name = name;
            // Matching is exact and case-sensitive. Any other text, including null, falls through
            // to default and throws, so an Action never exists without one of the three types.
            switch (actionType) {
                case "Confirm":
                    type = UserActionType.Confirm;
                    break;
                case "Non-Confirm":
                    type = UserActionType.NonConfirm;
                    break;
                case "Form":
                    type = UserActionType.Form;
                    break;
                default:
                    throw new FreeFlowException("Unrecognized action type - " + actionType);
            }
        }

        /// <summary>
        /// The action type (i.e Confirm, Non-Confirm or Form).
        /// </summary>
        public UserActionType Type {
            get {
                return type;
            }
        }
        /// <summary>
        /// The name/label of this action.
        /// </summary>
        public string Name {
            get {
                return name;
            }
        }
    }
}
