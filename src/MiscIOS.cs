/*
 * iOS engine with no overrides, so it keeps every base no-op.
 */
using UnityEngine;

public class MiscIOS : MiscEngine
{ 
}
