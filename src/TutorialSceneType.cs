/// <summary>
/// Lists three tutorial scenes, numbered from zero: swipe, attack and weapon charging.
/// </summary>
public enum TutorialSceneType
{
    SwipeTutorial = 0,
    AttackTutorial,
    WeaponChargingTutorial,
}
