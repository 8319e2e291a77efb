/*
 * Handler contract: report a HandlerType, initialise from a Player and report completion.
 */
using UnityEngine;

public interface IHandler {

    HandlerType GetHanderType();

    void Init(Player oPlayer);

    bool IsEnd();

}
