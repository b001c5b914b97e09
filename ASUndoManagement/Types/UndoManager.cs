/*
 * Keeps two stacks of undo actions. NewAction pushes onto the undo list and empties the redo list.
 * Undo takes the newest undo action, runs it and moves it onto the redo list, and Redo does the
 * reverse. Each step raises its own event with the action as sender. The undo list holds at most
 * ten actions and drops the oldest when full.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ASUndoManagement.Types
{
    public class UndoManager
    {

        /// <summary>
        /// The end of the list is the top of the stack, holding the most recent action.
        /// </summary>
        private List<UndoAction> undoList;
        private List<UndoAction> redoList;


        public UndoManager()
        {
            undoList = new List<UndoAction>();
            redoList = new List<UndoAction>();
        }


        protected void OnUndone(object sender, EventArgs e)
        {
            Undone?.Invoke(sender, e);
        }

        protected void OnRedone(object sender, EventArgs e)
        {
            Redone?.Invoke(sender, e);
        }

        protected void OnNewUndoActionAdded(object sender, EventArgs e)
        {
            NewUndoActionAdded?.Invoke(sender, e);
        }

        public event EventHandler Undone;
        public event EventHandler Redone;
        public event EventHandler NewUndoActionAdded;




        public List<UndoAction> UndoList { get => undoList; set => undoList = value; }

        public List<UndoAction> RedoList { get => redoList; set => redoList = value; }

        public void Undo()
        {
            if (undoList.Count > 0)
            {
                // Empty lists are skipped silently, so calling Undo with nothing to undo does
                // nothing and raises no event.
                UndoAction action = undoList[undoList.Count - 1];
                // The action runs before it moves between lists, so if it throws, both lists stay
                // as they were.
                action.Undo();
                undoList.Remove(action);
                redoList.Add(action);
                OnUndone(action, new EventArgs());
            }
        }

        public void Redo()
        {
            if (redoList.Count > 0)
            {
                UndoAction action = redoList[redoList.Count - 1];
                // Same order as in Undo: run first, then move the action back onto the undo list.
                action.Redo();
                redoList.Remove(action);
                undoList.Add(action);
                OnRedone(action, new EventArgs());
            }
        }

        public void NewAction(UndoAction action)
        {
            // A new edit makes every redoable action obsolete.
            redoList.Clear();
            // With ten actions already stored, the oldest is dropped before adding. An eleventh
            // NewAction therefore keeps actions 2 to 11.
            if (undoList.Count() > 9)
            {
                undoList.RemoveAt(0);
                GC.Collect();
            }
            undoList.Add(action);
            OnNewUndoActionAdded(action, new EventArgs());
        }

        /// <summary>
        /// Empties both lists without raising any event.
        /// </summary>
        public void ClearUndoState()
        {
            undoList.Clear();
            redoList.Clear();
        }

    }
}
