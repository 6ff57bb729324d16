using System;

namespace MControls.UndoRedoManager
{
    // Undo or Redo 수행시 이벤트를 전달할 함수 타입 정의
    public delegate void UndoRedoOperation<T>(T undoData);

    // Undo, Redo 레코드의 인터페이스 타입 정의
    public interface IUndoRedoRecord
    {
        /// <summary>
        /// Applies the recorded change; undo and redo each hold their own record.
        /// </summary>
        void Execute();

        String Name
        {
            get;
        }
    }
}
