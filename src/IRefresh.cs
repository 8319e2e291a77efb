/*
 * Single-method contract for objects that expose a parameterless Refresh call.
 */
using UnityEngine;

public interface IRefresh {

    void Refresh();

}
