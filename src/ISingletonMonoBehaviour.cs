/*
 * Read-only flag reporting whether an object acts as a singleton instance.
 */
using UnityEngine;

interface ISingletonMonoBehaviour
{
    bool isSingletonObject
    {
        get;
    }
}
