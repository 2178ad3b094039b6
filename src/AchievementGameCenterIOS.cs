/*
 * iOS engine with no overrides, so it keeps every base no-op.
 */
using UnityEngine;
using Prime31;

public class AchievementGameCenterIOS : AchievementEngine
{
}
