/*
 * Holds one UndoManager in a static property that the whole program can read or replace.
 */
using ASUndoManagement.Types;

namespace AccuLine
{
    public class Globals
    {
        private static UndoManager mainUndoManager = new UndoManager();
        public static UndoManager MainUndoManager { get => mainUndoManager; set => mainUndoManager = value; }
    }
}
