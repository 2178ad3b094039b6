/*
 * Engine with no overrides, so every review and badge call does nothing.
 */
using UnityEngine;

public class MiscEngineDefault : MiscEngine
{
}
