/*
 * Base record for one reversible edit. It holds a new value, a previous value, the object the edit
 * applies to and a key, all typed as object. Subclasses cast these back to their real types and
 * override Undo and Redo.
 */
using SelvaLix.Types.Interfaces;

namespace ASUndoManagement.Types
{
    public abstract class UndoAction
    {
        private object previousValue,newValue, referenceObject, key;

        public UndoAction(object newValue, object previousValue, object referenceObject, object key)
        {
            this.newValue = newValue;
            this.previousValue = previousValue;
            this.referenceObject = referenceObject;
            this.key = key;
        }

        public object PreviousValue { get => previousValue; set => previousValue = value; }

        public object NewValue { get => newValue; set => newValue = value; }

        public object ReferenceObject { get => referenceObject; set => referenceObject = value; }

        public object Key { get => key; set => key = value; }

        /// <summary>
        /// Empty by default, so a subclass that does not override it does nothing when undone.
        /// </summary>
        public virtual void Undo()
        {

        }

        public virtual void Redo()
        {

        }
    }
}
