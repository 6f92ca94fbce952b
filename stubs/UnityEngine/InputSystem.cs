// A plain stand-in for Unity's input system: an action asset read from JSON, and what it holds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem;

public class InputAction
{
    public string name { get; set; }
    public string id { get; set; }
}

public struct InputBinding
{
    public string path { get; set; }
    public string action { get; set; }
}

public struct InputControlScheme
{
    public string name { get; set; }
}

public class InputDevice { }

// No caller reaches the members through these interfaces.
public interface IInputActionCollection : IEnumerable<InputAction> { }

public interface IInputActionCollection2 : IInputActionCollection { }

public class InputActionAsset : ScriptableObject, IInputActionCollection2
{
    class Map
    {
        public InputAction[] actions { get; set; }
        public InputBinding[] bindings { get; set; }
    }

    class Asset
    {
        public string name { get; set; }
        public Map[] maps { get; set; }
        public InputControlScheme[] controlSchemes { get; set; }
    }

    readonly List<InputAction> actions = new List<InputAction>();
    readonly List<InputBinding> bindingList = new List<InputBinding>();

    public bool enabled { get; private set; }
    public InputBinding? bindingMask { get; set; }
    public ReadOnlyArray<InputDevice>? devices { get; set; }
    public ReadOnlyArray<InputControlScheme> controlSchemes { get; private set; }
    public IEnumerable<InputBinding> bindings => bindingList;

    public static InputActionAsset FromJson(string json)
    {
        Asset read = JsonSerializer.Deserialize<Asset>(json);
        var asset = new InputActionAsset { name = read.name, controlSchemes = new ReadOnlyArray<InputControlScheme>(read.controlSchemes) };
        foreach (Map map in read.maps)
        {
            asset.actions.AddRange(map.actions);
            asset.bindingList.AddRange(map.bindings);
        }
        return asset;
    }

    public bool Contains(InputAction action) => actions.Contains(action);
    public IEnumerator<InputAction> GetEnumerator() => actions.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    public void Enable() => enabled = true;
    public void Disable() => enabled = false;

    // By name, ignoring case, or by id; null when none is found, unless asked to throw.
    public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
    {
        InputAction found = actions.FirstOrDefault(a => string.Equals(a.name, actionNameOrId, StringComparison.OrdinalIgnoreCase) || a.id == actionNameOrId);
        if (found == null && throwIfNotFound)
        {
            throw new ArgumentException($"No action '{actionNameOrId}' in '{name}'", nameof(actionNameOrId));
        }
        return found;
    }

    // The index of the first binding whose path, and action where the mask names one, match;
    // else -1 and a null action.
    public int FindBinding(InputBinding bindingMask, out InputAction action)
    {
        int index = bindingList.FindIndex(b => b.path == bindingMask.path && (bindingMask.action == null || b.action == bindingMask.action));
        action = index < 0 ? null : FindAction(bindingList[index].action);
        return index;
    }
}
