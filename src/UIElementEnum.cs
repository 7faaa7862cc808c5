// Every registered UI GameObject is named after one of these (UIElementManager parses the name).
public enum UIElementEnum
{
    AllTimeBest,
    ButtonBack,
    ButtonHome,
    ButtonReplay,
    ButtonShoppe,
    FBConnectButton,
    GCBat,
    GCButton,
    GCCrow,
    GCSpidey,
    GCVader,
    GCViking,
    JellyPromoteGameOver,
    LeaderboardEndgame,
    MissionBadge,
    SSPlane,
    StarCounter,
    Star_Endgame,
    scoreObjectEndgame
}
