/*
 * Event identifiers shared across the game, grouped by area: file records, app lifecycle, mesh and
 * touch input, tutorial, talk and characters, time and effects, currency, prisoner release,
 * upgrades, room unlocks and rewarded video.
 */
using UnityEngine;

public enum Events
{
    None,
    // File 
    RecordEvent,

    // Main
    OnSceneInit,
    OnAppPause,
    OnAppAwake,
    OnAppQuit,
    OnMeshChange,
    OnTouchStart,
    OnTouch,
    OnTouchEnd,

    OnTutorial,
    OnTutorialFinish,
    OnTalkBubble,
	OnPeopleStandingAtCourt,
	DisposePeople,
    CreateCrimer,
    CreatePrisoner,



    OnTodayTimeFly,
    OnSmokeEff,

    OnCoinChange,
    OnGemChange,
    OnReleasePrisoner,
    OnItemUpgrade,
    OnRoomUnlock,
    OnFinishRewardVideo,
    OnRewardVideoReady
}
