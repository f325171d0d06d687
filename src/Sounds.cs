/*
 * Enumerates sound identifiers for race stages, UI clicks and poor, good or perfect feedback.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

public enum Sounds
{
    Background, StartingGrid, StartingGridOpponent, Pitstop, PhotoFinish, Ambient, PressFailed, GearChange, BrakingZone, UI_Ok,
    UI_Wrong, PerfectCrowd, UI_gridLights, UI_tutorialGameStart, UI_IngameDown, UI_IngameUp, UI_MenuGameEnd, FlashCamera, FeedbackPoor, FeedbackGood, FeedBackPerfect}
;
