/*
 * Wraps an InputActionAsset created at construction and forwards every collection, enable,
 * disable, lookup and binding-mask call to it. The asset is parsed from an inline JSON definition
 * with no action maps or control schemes, so it holds no actions. Dispose destroys the asset,
 * which ties the asset's lifetime to this wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;

public class NewControls : IInputActionCollection2, IDisposable
{
    public InputActionAsset asset { get; }

    public NewControls()
    {
        asset = InputActionAsset.FromJson("{\n    \"name\": \"New Controls\",\n    \"maps\": [],\n    \"controlSchemes\": []\n}");
    }

    public void Dispose()
    {
        UnityEngine.Object.Destroy(asset);
    }

    public InputBinding? bindingMask
    {
        // Setting bindingMask or devices changes the asset itself, so the change applies to every
        // action it holds.
        get => asset.bindingMask;
        set => asset.bindingMask = value;
    }

    public ReadOnlyArray<InputDevice>? devices
    {
        get => asset.devices;
        set => asset.devices = value;
    }

    public ReadOnlyArray<InputControlScheme> controlSchemes => asset.controlSchemes;

    public bool Contains(InputAction action)
    {
        return asset.Contains(action);
    }

    public IEnumerator<InputAction> GetEnumerator()
    {
        return asset.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        // The non-generic enumerator reuses the typed one.
        return GetEnumerator();
    }

    public void Enable()
    {
        asset.Enable();
    }

    public void Disable()
    {
        asset.Disable();
    }

    public IEnumerable<InputBinding> bindings => asset.bindings;

    public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
    {
        return asset.FindAction(actionNameOrId, throwIfNotFound);
    }

    public int FindBinding(InputBinding bindingMask, out InputAction action)
    {
        return asset.FindBinding(bindingMask, out action);
    }
}
