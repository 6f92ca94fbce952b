// A plain stand-in for Unity's input system: a read-only view of an array.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.InputSystem.Utilities;

public struct ReadOnlyArray<T> : IEnumerable<T>
{
    readonly T[] array;

    public ReadOnlyArray(T[] array)
    {
        this.array = array;
    }

    public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)(array ?? new T[0])).GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
