/*
 * Draws and drives the touch HUD for the prologue levels: a pause button, an on-screen joystick
 * with its knob, a full-screen fader, a one-time intro card and sliding tooltips. Setup builds
 * every sprite on a new SpriteCollection layer and must run before the rest, since all other
 * methods use the static sprites it creates. It ends by calling Redraw, which lays out the HUD
 * and, on its first visible pass, fades in the intro card. A MonoBehaviour instance then polls the
 * mouse at the end of each frame: the first press dismisses the intro, later presses and drags set
 * the shared CritterEscape fields DFocus, DTouch, DMagnitude and ContinueMoving and move the
 * joystick, and a tap on the pause button opens the pause menu. Tooltips are built off screen by
 * SetupTooltipN, slid in by ActivateTooltip and slid back out by DisableActiveTooltip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PrologueHUD : MonoBehaviour
{
    /// <summary>
    /// Full-screen sprite whose alpha DoUpdate sets every frame: 0.9 behind the intro card,
    /// otherwise CritterEscape.LevelFadeAlpha.
    /// </summary>
    public static Sprite Fader;
    public static Sprite Pause;
    /// <summary>
    /// Large ring of the on-screen stick, centred on CritterEscape.DFocus by UpdateJoystick.
    /// </summary>
    public static Sprite Joystick;
    /// <summary>
    /// Small knob drawn at the touch point, or on the ring's edge, by UpdateJoystickToggle.
    /// </summary>
    public static Sprite JoystickToggle;

    /// <summary>
    /// Dark 9-slice pieces that frame the intro card: BL, BC and BR form its bottom row, while BD
    /// and LD are stretched centre pieces above that row; all start invisible and fade in during
    /// the first visible Redraw.
    /// </summary>
    public static Sprite PanelCoverBL;
    public static Sprite PanelCoverBC;
    public static Sprite PanelCoverBR;
    public static Sprite PanelCoverBD;
    public static Sprite PanelCoverLD;
    public static Sprite TapToContinue;
    public static Sprite IntroImage;

    /// <summary>
    /// Intro card background, sized 550 by 290 base units in Setup and faded to 0.6 alpha on the
    /// first visible Redraw.
    /// </summary>
    public static GUIPanel MainPanel;
    /// <summary>
    /// Background of the current tooltip; it is built once in Setup and only repositioned and
    /// resized by each SetupTooltipN, never removed.
    /// </summary>
    public static GUIPanel TooltipPanel;
    /// <summary>
    /// Text sprite of the current tooltip, reused across tooltips by swapping its texture region.
    /// </summary>
    public static Sprite TooltipMessage;
    public static Sprite IntroText;
    public static Sprite IntroTitle;
    /// <summary>
    /// Extra sprites owned by the tooltip on screen; ActivateTooltip removes every one of them from
    /// the HUD layer before building the next tooltip, so each SetupTooltipN must add what it
    /// creates to this list.
    /// </summary>
    public static List<Sprite> TooltipImages;

    /// <summary>
    /// When true, Redraw zeroes the alpha of the pause button and joystick and skips all layout,
    /// and DoClick stops restoring the joystick alpha during drags.
    /// </summary>
    public static bool HideHudElements;

    /// <summary>
    /// Set by any press made after the intro, and cleared by a release that is not a pause-button
    /// tap; gates joystick drawing and per-frame drag handling.
    /// </summary>
    public static bool DFocused;
    public static bool LastActive;
    /// <summary>
    /// TooltipActive means the tooltip is slid in; TooltipExists means its sprites are still built,
    /// which stays true after DisableActiveTooltip slides it out, until ActivateTooltip replaces
    /// them.
    /// </summary>
    public static bool TooltipActive;
    public static bool TooltipExists;
    /// <summary>
    /// True while the intro card is up; DoClick's next press clears it.
    /// </summary>
    public static bool IsIntro;
    /// <summary>
    /// Set by IntroReadyTimer 1.5 s after Awake; until then DoUpdate ignores mouse input.
    /// </summary>
    public static bool IntroReady;

    /// <summary>
    /// Layer index from SpriteCollection.AddLayer, kept so tooltip sprites can be added to and
    /// removed from the same layer after Setup returns.
    /// </summary>
    public static int HUDLayer;

    /// <summary>
    /// Starts true so the first visible Redraw lays out and fades in the intro card; Redraw clears
    /// it, so later calls skip that block.
    /// </summary>
    public static bool NeedsIntro = true;
    /// <summary>
    /// Horizontal distance in base units that a tooltip travels on and off screen; scaled by
    /// AspectMod.x at each use, so with AspectMod.x 1.5 it moves 900 pixels.
    /// </summary>
    public static float TooltipOffset = 600;
    /// <summary>
    /// Ring radius in base units; used both for the squared threshold in AdjustedJoystickRadius and
    /// for placing the clamped knob.
    /// </summary>
    public static float JoystickRadius = 80f;

    /// <summary>
    /// Builds every HUD sprite on a fresh layer, loads the three language-specific atlas materials,
    /// resets the focus and hide flags, derives the two joystick thresholds and runs the first
    /// Redraw; returns the new layer index. Call it before any other member, since they all
    /// dereference the sprites made here.
    /// </summary>
    public static int Setup()
    {
        int layer = SpriteCollection.AddLayer();
        HUDLayer = layer;
        // The material path embeds CurrentLanguage twice, as folder and as suffix, so the text
        // baked into the atlases matches the language in effect when Setup runs.
        HUDAtlas = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mHUDAtlas_" + CritterEscape.CurrentLanguage) as Material;
        Material PrologueMat = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mPrologueAtlas_" + CritterEscape.CurrentLanguage) as Material;
        Material Prologue2Mat = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mPrologue2Atlas_" + CritterEscape.CurrentLanguage) as Material;
        Pause = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, Pause);
        Pause.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_PauseButton);
        Joystick = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, Joystick);
        Joystick.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_LargeDPadCircle);
        JoystickToggle = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, JoystickToggle);
        JoystickToggle.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SmallDPadCircle);
        // The tooltip panel is created here but not sized or placed; each SetupTooltipN does that.
        TooltipPanel = new GUIPanel(layer, HUDAtlas, GUIAtlas.HUDAtlas_9SLICE_DarkWhiteStroked);
        TooltipMessage = new Sprite(PrologueMat);
        SpriteCollection.PushBack(layer, TooltipMessage);
        TooltipImages = new List<Sprite>();
        Fader = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, Fader);
        Fader.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_BlackSpace);

        MainPanel = new GUIPanel(layer, HUDAtlas, GUIAtlas.HUDAtlas_9SLICE_Standard);
        // Base size scaled per axis by AspectMod, then hidden at alpha 0 until Redraw animates it
        // in.
        MainPanel.SetSize(new Vector2(550f * GUIAtlas.AspectMod.x, 290f * GUIAtlas.AspectMod.y));
        MainPanel.SetAlpha(0f);
        PanelCoverBL = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, PanelCoverBL);
        PanelCoverBL.TexturePosition = GUIAtlas.HUDAtlas_9SLICE_Dark["BL"];
        PanelCoverBL.Alpha = 0f;
        PanelCoverBC = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, PanelCoverBC);
        PanelCoverBC.TexturePosition = GUIAtlas.HUDAtlas_9SLICE_Dark["BC"];
        PanelCoverBC.Alpha = 0f;
        PanelCoverBR = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, PanelCoverBR);
        PanelCoverBR.TexturePosition = GUIAtlas.HUDAtlas_9SLICE_Dark["BR"];
        PanelCoverBR.Alpha = 0f;
        PanelCoverBD = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, PanelCoverBD);
        // Both BD and LD use the centre piece of the dark 9-slice so Redraw can stretch them to
        // any size.
        PanelCoverBD.TexturePosition = GUIAtlas.HUDAtlas_9SLICE_Dark["CC"];
        PanelCoverBD.Alpha = 0f;
        PanelCoverLD = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, PanelCoverLD);
        PanelCoverLD.TexturePosition = GUIAtlas.HUDAtlas_9SLICE_Dark["CC"];
        PanelCoverLD.Alpha = 0f;
        TapToContinue = new Sprite(Prologue2Mat);
        SpriteCollection.PushBack(layer, TapToContinue);
        TapToContinue.TexturePosition = GUIAtlas.Prologue2Atlas_TEXT_TapToContinue;
        TapToContinue.Alpha = 0f;
        IntroImage = new Sprite(Prologue2Mat);
        SpriteCollection.PushBack(layer, IntroImage);
        // Levels 2 and 3 get their own illustration; level 1 and any other value fall through to
        // the default one.
        switch (CritterEscape.CurrentPrologueLevel)
        {
            case 2: IntroImage.TexturePosition = GUIAtlas.Prologue2Atlas_GRAPHIC_FlashIllustration;
                break;
            case 3: IntroImage.TexturePosition = GUIAtlas.Prologue2Atlas_GRAPHIC_RampageIllustration;
                break;
            default: IntroImage.TexturePosition = GUIAtlas.Prologue2Atlas_GRAPHIC_ThumbsUpRunningIllustration;
                break;
        }
        IntroImage.Alpha = 0f;
        IntroText = new Sprite(Prologue2Mat);
        SpriteCollection.PushBack(layer, IntroText);
        IntroTitle = new Sprite(Prologue2Mat);
        SpriteCollection.PushBack(layer, IntroTitle);

        // Clearing these leaves no drag in progress and the HUD visible, so the Redraw below
        // reaches its layout and intro code.
        DFocused = false;
        LastActive = false;
        HideHudElements = false;
        // Squared ring radius in pixels, compared against squared distances so no square root is
        // needed per frame. With AspectMod (1.2, 0.8) the mean is 1.0, giving 80 squared = 6400,
        // so the knob is clamped once the touch is more than 80 pixels from the focus.
        AdjustedJoystickRadius = Mathf.Pow(JoystickRadius * ( ( GUIAtlas.AspectMod.x + GUIAtlas.AspectMod.y) * 0.5f), 2);
        // Squared-distance cap for drag strength, scaled with screen width. At twice the base
        // width it is 9000, so DMagnitude reaches 1 at about 95 pixels from the focus.
        AdjAspectDiv = 4500f * (Screen.width / CritterEscape.BaseResolution.x);
        // Runs the layout at once with the current screen size; with NeedsIntro still set this
        // also starts the intro fade-in.
        Redraw(Screen.width, Screen.height);

        return layer;
    }

    /// <summary>
    /// Lays out the HUD for the given screen size. Hidden mode only zeroes alphas and leaves
    /// positions alone; otherwise it places the fader, pause button and joystick on every call, and
    /// on the first visible call also builds and fades in the intro card.
    /// </summary>
    public static void Redraw(int screenWidth, int screenHeight)
    {
        if (HideHudElements)
        {
            Pause.Alpha = 0f;
            Joystick.Alpha = 0f;
            JoystickToggle.Alpha = 0f;
        }

        else
        {
            float AspectX = GUIAtlas.AspectMod.x;
            float AspectY = GUIAtlas.AspectMod.y;

            // Nested inside the visible branch, so if the HUD is hidden the intro waits for the
            // first Redraw after it is shown again.
            if (NeedsIntro)
            {
                float width = screenWidth;
                float height = screenHeight;

                float centerX = width * 0.5f;
                float centerY = height * 0.5f;

                // Cleared before the layout so the intro block runs once even when later Redraw
                // calls come from ToggleHudDisplay or a resize.
                NeedsIntro = false;

                // Card centred horizontally and raised 10 base units above screen centre.
                MainPanel.SetPosition(new Vector2(centerX, centerY - 10f * AspectY));

                // The bottom row sits 66 units below centre: BC spans 424 units centred on the
                // screen, BL ends where BC begins and BR starts where BC ends. With centerX 480,
                // AspectX 1 and a 20-wide corner, BL covers 248 to 268, BC 268 to 692 and BR 692
                // to 712.
                PanelCoverBR.ScreenPosition = new Rect(centerX + 212f * AspectX, centerY + 66f * AspectY, PanelCoverBR.TexturePosition.width * AspectX, PanelCoverBR.TexturePosition.height * AspectY);
                PanelCoverBL.ScreenPosition = new Rect(centerX - (212f + PanelCoverBL.TexturePosition.width) * AspectX, centerY + 66f * AspectY, PanelCoverBL.TexturePosition.width * AspectX, PanelCoverBL.TexturePosition.height * AspectY);
                // BC reuses BL's texture height so the three bottom pieces line up.
                PanelCoverBC.ScreenPosition = new Rect(centerX - 212f * AspectX, centerY + 66f * AspectY, (424f) * AspectX, PanelCoverBL.TexturePosition.height * AspectY);
                // BD fills from 68 units above centre down to 66 below it (134 units) across the
                // full row width, so its lower edge meets the top of the bottom row.
                PanelCoverBD.ScreenPosition = new Rect(centerX - (212f + PanelCoverBL.TexturePosition.width) * AspectX, centerY - 68f * AspectY, (424f + PanelCoverBL.TexturePosition.width * 2f) * AspectX, 134f * AspectY);
                // LD is a 5-unit strip 80 units above centre, across the same width as BD.
                PanelCoverLD.ScreenPosition = new Rect(centerX - (212f + PanelCoverBL.TexturePosition.width) * AspectX, centerY - 80f * AspectY, (424f + PanelCoverBL.TexturePosition.width * 2f) * AspectX, 5f * AspectY);

                // Centred horizontally with its top 60 scaled units above the bottom edge of the
                // screen.
                TapToContinue.ScreenPosition = new Rect(centerX - TapToContinue.TexturePosition.width * 0.5f * AspectX, height - 60f * AspectY, TapToContinue.TexturePosition.width * AspectX, TapToContinue.TexturePosition.height * AspectY);

                // Centred on screen and then shifted 20 units down, since y is centerY minus half
                // its height plus 20.
                IntroImage.ScreenPosition = new Rect(centerX - IntroImage.TexturePosition.width * 0.5f * AspectX, centerY - (IntroImage.TexturePosition.height * 0.5f - 20f) * AspectY, IntroImage.TexturePosition.width * AspectX, IntroImage.TexturePosition.height * AspectY);

                // Picks the caption and title matching the illustration chosen in Setup; any level
                // other than 2 or 3 uses level 1's pair.
                switch (CritterEscape.CurrentPrologueLevel)
                {
                    case 2: IntroText.TexturePosition = new Rect(GUIAtlas.Prologue2Atlas_TEXT_SpeedBoost);
                            IntroTitle.TexturePosition = new Rect(GUIAtlas.Prologue2Atlas_TEXT_Test2);
                            break;
                    case 3: IntroText.TexturePosition = new Rect(GUIAtlas.Prologue2Atlas_TEXT_Combat);
                            IntroTitle.TexturePosition = new Rect(GUIAtlas.Prologue2Atlas_TEXT_Test3);
                            break;
                    default: IntroText.TexturePosition = new Rect(GUIAtlas.Prologue2Atlas_TEXT_Navigation);
                            IntroTitle.TexturePosition = new Rect(GUIAtlas.Prologue2Atlas_TEXT_Test1);
                            break;
                }
                IntroText.Alpha = 0f;
                // Text sits 140 units below centre and the title 124 above, each centred on its
                // own texture width; each alpha is set to 0 just before its fade so the sprite
                // starts hidden whatever its earlier state.
                IntroText.ScreenPosition = new Rect(centerX - IntroText.TexturePosition.width * 0.5f * AspectX, centerY + 140f * AspectY, IntroText.TexturePosition.width * AspectX, IntroText.TexturePosition.height * AspectY);
                // Fades alpha from 0 to 1 over 0.3 s; the start and end vectors carry the alpha in
                // their x component.
                SelrolinGUIInterpolation.InterpolateGUI(IntroText, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), 0.3f);
                IntroTitle.Alpha = 0f;
                IntroTitle.ScreenPosition = new Rect(centerX - IntroTitle.TexturePosition.width * 0.5f * AspectX, centerY - 124f * AspectY, IntroTitle.TexturePosition.width * AspectX, IntroTitle.TexturePosition.height * AspectY);
                SelrolinGUIInterpolation.InterpolateGUI(IntroTitle, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), 0.3f);

                // From here on DoUpdate holds the fader at 0.9 and DoClick treats the next press
                // as dismissing the card.
                IsIntro = true;

                // The card background fades only to 0.6, while the frame pieces, illustration and
                // texts go to full alpha.
                MainPanel.AnimateAlpha(0.6f, 0.3f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
                SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBL, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), 0.3f);
                SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBC, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), 0.3f);
                SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBR, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), 0.3f);
                SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBD, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), 0.3f);
                SelrolinGUIInterpolation.InterpolateGUI(PanelCoverLD, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), 0.3f);
                SelrolinGUIInterpolation.InterpolateGUI(IntroImage, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), 0.3f);
                // The prompt fades in over 0.8 s, slower than the 0.3 s used by everything else on
                // the card.
                SelrolinGUIInterpolation.InterpolateGUI(TapToContinue, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), 0.8f);

                // Raised while the card is up; DoClick clears it when the card is dismissed.
                CritterEscape.ModalScreenIsActive = true;
            }

            // Fader is resized to the whole screen on every redraw, so a size change keeps it
            // full-screen.
            Fader.ScreenPosition = new Rect(0, 0, screenWidth, screenHeight);
            // Pinned 10 pixels from the top-left corner; DoClick's pause hit tests read this same
            // rect, so moving the button moves its tap area too.
            Pause.ScreenPosition = new Rect(10, 10, Pause.TexturePosition.width * AspectX, Pause.TexturePosition.height * AspectY);
            Pause.Alpha = 1f;
            // Re-places the joystick pieces for the new screen size; their alpha is set by
            // DoClick, not here.
            UpdateJoystick();
            UpdateJoystickToggle();
        }

    }

    /// <summary>
    /// Places the ring for the current control scheme. The joystick schemes show it only during a
    /// drag; the two DPad schemes always place it at DFocus; every other scheme gets a zero rect.
    /// Nothing changes while the HUD is hidden, so the previous position stays.
    /// </summary>
    public static void UpdateJoystick()
    {
        if (!HideHudElements)
        {
            if ((CritterEscape.ControlScheme == CritterEscape.ControlSchemes.JoystickFixed) || (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.JoystickLoose))
            {
                if (DFocused)
                {
                    // Ring centred on DFocus: half its scaled width and height are subtracted from
                    // the focus point.
                    Joystick.ScreenPosition = new Rect(CritterEscape.DFocus.x - Joystick.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x, CritterEscape.DFocus.y - Joystick.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y, Joystick.TexturePosition.width * GUIAtlas.AspectMod.x, Joystick.TexturePosition.height * GUIAtlas.AspectMod.y);
                }
                else
                {
                    // A zero-sized rect hides the ring without touching its alpha.
                    Joystick.ScreenPosition = new Rect(0f, 0f, 0f, 0f);
                }
            }
            else if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.DPadLeft || CritterEscape.ControlScheme == CritterEscape.ControlSchemes.DPadRight)
            {
                // DPad schemes draw the ring at DFocus whether or not a drag is active; DoClick
                // never moves DFocus for them, so it stays wherever other code put it.
                Joystick.ScreenPosition = new Rect(CritterEscape.DFocus.x - Joystick.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x, CritterEscape.DFocus.y - Joystick.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y, Joystick.TexturePosition.width * GUIAtlas.AspectMod.x, Joystick.TexturePosition.height * GUIAtlas.AspectMod.y);
            }
            else
            {
                Joystick.ScreenPosition = new Rect(0f, 0f, 0f, 0f);
            }
        }
    }
    /// <summary>
    /// Places the small knob. In JoystickFixed the knob is clamped to the ring's radius around
    /// DFocus. In JoystickLoose it follows the finger freely.
    /// </summary>
    public static void UpdateJoystickToggle()
    {
        if (!HideHudElements)
        {
            if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.JoystickFixed)
            {
                if (DFocused)
                {
                    // Squared distance from focus to touch, compared with the squared radius
                    // derived in Setup.
                    var toggleMagnitude = (CritterEscape.DFocus - CritterEscape.DTouch).sqrMagnitude;
                    if (toggleMagnitude > AdjustedJoystickRadius)
                    {
                        // The direction points from the touch toward the focus, so subtracting it
                        // from DFocus moves toward the touch. With the touch 100 pixels right of
                        // the focus and AspectMod (1, 1): 10000 > 6400, the direction is (-1, 0)
                        // and the knob centre lands 80 pixels right of the focus.
                        var JoyDirection = new Vector2(CritterEscape.DFocus.x - CritterEscape.DTouch.x, CritterEscape.DFocus.y - CritterEscape.DTouch.y).normalized;
                        var JoyX = CritterEscape.DFocus.x - JoyDirection.x * JoystickRadius * GUIAtlas.AspectMod.x;
                        var JoyY = CritterEscape.DFocus.y - JoyDirection.y * JoystickRadius * GUIAtlas.AspectMod.y;

                        JoystickToggle.ScreenPosition = new Rect(JoyX - JoystickToggle.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x, JoyY - JoystickToggle.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y, JoystickToggle.TexturePosition.width * GUIAtlas.AspectMod.x, JoystickToggle.TexturePosition.height * GUIAtlas.AspectMod.y);
                    }
                    else
                    {
                        // Inside the ring the knob is centred on the touch itself.
                        JoystickToggle.ScreenPosition = new Rect(CritterEscape.DTouch.x - JoystickToggle.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x, CritterEscape.DTouch.y - JoystickToggle.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y, JoystickToggle.TexturePosition.width * GUIAtlas.AspectMod.x, JoystickToggle.TexturePosition.height * GUIAtlas.AspectMod.y);
                    }
                }
                else
                {
                    JoystickToggle.ScreenPosition = new Rect(0f, 0f, 0f, 0f);
                }
            }
            else if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.JoystickLoose)
            {
                if (DFocused)
                {
                    // Loose mode draws the knob under the finger at any distance; the ring is
                    // instead dragged along in DoClick.
                    JoystickToggle.ScreenPosition = new Rect(CritterEscape.DTouch.x - JoystickToggle.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x, CritterEscape.DTouch.y - JoystickToggle.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y, JoystickToggle.TexturePosition.width * GUIAtlas.AspectMod.x, JoystickToggle.TexturePosition.height * GUIAtlas.AspectMod.y);
                }
                else
                {
                    JoystickToggle.ScreenPosition = new Rect(0f, 0f, 0f, 0f);
                }
            }
            else
            {
                // Non-joystick schemes, including the DPad ones, never show the knob.
                JoystickToggle.ScreenPosition = new Rect(0f, 0f, 0f, 0f);
            }
        }
    }

    /// <summary>
    /// Replaces any current tooltip with tooltip ID. The new sprites are built TooltipOffset units
    /// off the right, then slid left into view over 0.5 s.
    /// </summary>
    public static void ActivateTooltip(int ID)
    {
        // Tears down the previous tooltip: its extra sprites leave the layer and the list, and the
        // message loses its texture region. The panel and message sprite are kept for reuse.
        if (TooltipExists)
        {
            foreach (Sprite s in TooltipImages)
            {
                SpriteCollection.Remove(HUDLayer, s);
            }
            TooltipImages.Clear();
            TooltipMessage.TexturePosition = new Rect(0f, 0f, 0f, 0f);
            TooltipExists = false;
        }

        // IDs with no case, and ID 9 whose setup adds nothing, leave the panel and message where
        // they are, yet the flags and the slide below still run.
        switch (ID)
        {
            case 1: SetupTooltip1();
                break;
            case 2: SetupTooltip2();
                break;
            case 3: SetupTooltip3();
                break;
            case 4: SetupTooltip4();
                break;
            case 5: SetupTooltip5();
                break;
            case 6: SetupTooltip6();
                break;
            case 7: SetupTooltip7();
                break;
            case 8: SetupTooltip8();
                break;
            case 9: SetupTooltip9();
                break;
        }

        TooltipActive = true;
        TooltipExists = true;
        // Records when the tooltip appeared, in scaled game time, for other code to read.
        CritterEscape.PrologueTooltipActiveTime = Time.time;

        // Each SetupTooltipN places its sprites TooltipOffset scaled units right of their resting
        // spot, so this negative offset brings them exactly into place. With Screen.width 1024 and
        // AspectMod.x 1, the anchor starts at 1434 and comes to rest at 834.
        float slideX = -TooltipOffset * GUIAtlas.AspectMod.x;

        foreach (Sprite s in TooltipImages)
        {
            // Each sprite gets its own relative position tween from 0 to slideX over 0.5 s, easing
            // out.
            SelrolinGUIInterpolation.InterpolateGUI(s, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0f, 0f, 0f), new Vector3(slideX, 0f, 0f), 0.5f);
        }
        SelrolinGUIInterpolation.InterpolateGUI(TooltipMessage, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0f, 0f, 0f), new Vector3(slideX, 0f, 0f), 0.5f);
        // The panel moves by the same amount and time so text, images and background stay aligned.
        TooltipPanel.AnimatePosition(new Vector3(slideX, 0f, 0f), 0.5f, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT);
    }

    /// <summary>
    /// Slides the current tooltip back off to the right by the same distance it came in, easing in
    /// over 0.5 s, and returns true; returns false and does nothing if none is showing. Sprites are
    /// not removed here: they stay on the layer off screen until the next ActivateTooltip clears
    /// them.
    /// </summary>
    public static bool DisableActiveTooltip()
    {
        if (TooltipActive)
        {
            TooltipActive = false;
            float slideX = TooltipOffset * GUIAtlas.AspectMod.x;
            foreach (Sprite s in TooltipImages)
            {
                SelrolinGUIInterpolation.InterpolateGUI(s, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0f, 0f, 0f), new Vector3(slideX, 0f, 0f), 0.5f);
            }
            SelrolinGUIInterpolation.InterpolateGUI(TooltipMessage, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0f, 0f, 0f), new Vector3(slideX, 0f, 0f), 0.5f);
            TooltipPanel.AnimatePosition(new Vector3(slideX, 0f, 0f), 0.5f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds the first tooltip off screen: a message chosen by control scheme, six dashes 50 units
    /// apart from PosX-200 to PosX+50 at PosY-75, then a translucent box and a hand at the right
    /// end of the row.
    /// </summary>
    public static void SetupTooltip1()
    {
        // Every SetupTooltipN starts from this anchor: 190 units in from the right edge and 120
        // down, pushed a further TooltipOffset to the right so ActivateTooltip can slide it in.
        float ExtraX = TooltipOffset * GUIAtlas.AspectMod.x;
        float PosX = Screen.width - 190f * GUIAtlas.AspectMod.x + ExtraX;
        float PosY = 120f * GUIAtlas.AspectMod.y;

        float AspectX = GUIAtlas.AspectMod.x;
        float AspectY = GUIAtlas.AspectMod.y;

        // Path-drawing players get a drawing instruction; every other scheme gets a swipe
        // instruction.
        if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
        {
            TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_TouchDragToDrawLine);
        }
        else
        {
            TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_SwipeScreenToMove);
        }
        // Message placed 190 units left of the anchor and 25 above it, sized from its texture
        // region.
        TooltipMessage.ScreenPosition = new Rect(PosX - 190f * AspectX, PosY - 25f * AspectY, TooltipMessage.TexturePosition.width * AspectX, TooltipMessage.TexturePosition.height * AspectY);
        TooltipPanel.SetPosition(new Vector2(PosX, PosY));
        TooltipPanel.SetSize(new Vector2(440f * AspectX, 100f * AspectY));

        // Each extra sprite is pushed onto HUDLayer and added to TooltipImages; the list entry is
        // what lets ActivateTooltip remove it later. TexturePosition is set before ScreenPosition
        // because the screen size is taken from it.
        Sprite Image1 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image1);
        Image1.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
        TooltipImages.Add(Image1);
        Image1.ScreenPosition = new Rect(PosX - 200f * AspectX, PosY - 75f * AspectY, Image1.TexturePosition.width * AspectX, Image1.TexturePosition.height * AspectY);

        Sprite Image2 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image2);
        Image2.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
        TooltipImages.Add(Image2);
        Image2.ScreenPosition = new Rect(PosX - 150f * AspectX, PosY - 75f * AspectY, Image2.TexturePosition.width * AspectX, Image2.TexturePosition.height * AspectY);

        Sprite Image3 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image3);
        Image3.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
        TooltipImages.Add(Image3);
        Image3.ScreenPosition = new Rect(PosX - 100f * AspectX, PosY - 75f * AspectY, Image3.TexturePosition.width * AspectX, Image3.TexturePosition.height * AspectY);

        Sprite Image4 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image4);
        Image4.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
        TooltipImages.Add(Image4);
        Image4.ScreenPosition = new Rect(PosX - 50f * AspectX, PosY - 75f * AspectY, Image4.TexturePosition.width * AspectX, Image4.TexturePosition.height * AspectY);

        Sprite Image5 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image5);
        Image5.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
        TooltipImages.Add(Image5);
        Image5.ScreenPosition = new Rect(PosX + 0f * AspectX, PosY - 75f * AspectY, Image5.TexturePosition.width * AspectX, Image5.TexturePosition.height * AspectY);

        Sprite Image6 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image6);
        Image6.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
        TooltipImages.Add(Image6);
        Image6.ScreenPosition = new Rect(PosX + 50f * AspectX, PosY - 75f * AspectY, Image6.TexturePosition.width * AspectX, Image6.TexturePosition.height * AspectY);

        Sprite Image7 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image7);
        // Translucent box 95 units right of the anchor and 87 above it, just past the last dash,
        // with the hand drawn over it.
        Image7.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SemiTransparent9Slice);
        TooltipImages.Add(Image7);
        Image7.ScreenPosition = new Rect(PosX + 95f * AspectX, PosY - 87f * AspectY, Image7.TexturePosition.width * AspectX, Image7.TexturePosition.height * AspectY);

        Sprite Image8 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image8);
        Image8.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_TutorialHand);
        TooltipImages.Add(Image8);
        Image8.ScreenPosition = new Rect(PosX + 85f * AspectX, PosY - 75f * AspectY, Image8.TexturePosition.width * AspectX, Image8.TexturePosition.height * AspectY);
    }

    /// <summary>
    /// Same panel and dash row as tooltip 1 with a different message pair, but the translucent box
    /// and hand sit at the left end of the row (-195 and -205) instead of the right.
    /// </summary>
    public static void SetupTooltip2()
    {
        float ExtraX = TooltipOffset * GUIAtlas.AspectMod.x;
        float PosX = Screen.width - 190f * GUIAtlas.AspectMod.x + ExtraX;
        float PosY = 120f * GUIAtlas.AspectMod.y;

        float AspectX = GUIAtlas.AspectMod.x;
        float AspectY = GUIAtlas.AspectMod.y;

        if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
        {
            TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_LiftFingerBeginMoving);
        }
        else
        {
            TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_SwipeAgainChangeDirection);
        }
        TooltipMessage.ScreenPosition = new Rect(PosX - 120f * AspectX, PosY - 25f * AspectY, TooltipMessage.TexturePosition.width * AspectX, TooltipMessage.TexturePosition.height * AspectY);
        TooltipPanel.SetPosition(new Vector2(PosX, PosY));
        TooltipPanel.SetSize(new Vector2(440f * AspectX, 100f * AspectY));

        Sprite Image1 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image1);
        Image1.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
        TooltipImages.Add(Image1);
        // This dash takes the +100 slot, so the row covers -150 to +100 from the anchor.
        Image1.ScreenPosition = new Rect(PosX + 100f * AspectX, PosY - 75f * AspectY, Image1.TexturePosition.width * AspectX, Image1.TexturePosition.height * AspectY);

        Sprite Image2 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image2);
        Image2.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
        TooltipImages.Add(Image2);
        Image2.ScreenPosition = new Rect(PosX - 150f * AspectX, PosY - 75f * AspectY, Image2.TexturePosition.width * AspectX, Image2.TexturePosition.height * AspectY);

        Sprite Image3 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image3);
        Image3.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
        TooltipImages.Add(Image3);
        Image3.ScreenPosition = new Rect(PosX - 100f * AspectX, PosY - 75f * AspectY, Image3.TexturePosition.width * AspectX, Image3.TexturePosition.height * AspectY);

        Sprite Image4 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image4);
        Image4.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
        TooltipImages.Add(Image4);
        Image4.ScreenPosition = new Rect(PosX - 50f * AspectX, PosY - 75f * AspectY, Image4.TexturePosition.width * AspectX, Image4.TexturePosition.height * AspectY);

        Sprite Image5 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image5);
        Image5.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
        TooltipImages.Add(Image5);
        Image5.ScreenPosition = new Rect(PosX + 0f * AspectX, PosY - 75f * AspectY, Image5.TexturePosition.width * AspectX, Image5.TexturePosition.height * AspectY);

        Sprite Image6 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image6);
        Image6.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
        TooltipImages.Add(Image6);
        Image6.ScreenPosition = new Rect(PosX + 50f * AspectX, PosY - 75f * AspectY, Image6.TexturePosition.width * AspectX, Image6.TexturePosition.height * AspectY);

        Sprite Image7 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image7);
        Image7.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SemiTransparent9Slice);
        TooltipImages.Add(Image7);
        Image7.ScreenPosition = new Rect(PosX - 195f * AspectX, PosY - 87f * AspectY, Image7.TexturePosition.width * AspectX, Image7.TexturePosition.height * AspectY);

        Sprite Image8 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image8);
        Image8.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_TutorialHand);
        TooltipImages.Add(Image8);
        Image8.ScreenPosition = new Rect(PosX - 205f * AspectX, PosY - 75f * AspectY, Image8.TexturePosition.width * AspectX, Image8.TexturePosition.height * AspectY);
    }

    /// <summary>
    /// Tooltip with five alternating upward and downward bars from -100 to +100 at PosY-85, a grey
    /// box at the left end, and the translucent box and hand over it.
    /// </summary>
    public static void SetupTooltip3()
    {
        float ExtraX = TooltipOffset * GUIAtlas.AspectMod.x;
        float PosX = Screen.width - 190f * GUIAtlas.AspectMod.x + ExtraX;
        float PosY = 120f * GUIAtlas.AspectMod.y;

        float AspectX = GUIAtlas.AspectMod.x;
        float AspectY = GUIAtlas.AspectMod.y;

        if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
        {
            TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_DrawYourChosenPath);
        }
        else
        {
            TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_TouchScreenHoldToSteer);
        }
        TooltipMessage.ScreenPosition = new Rect(PosX - 120f * AspectX, PosY - 25f * AspectY, TooltipMessage.TexturePosition.width * AspectX, TooltipMessage.TexturePosition.height * AspectY);
        TooltipPanel.SetPosition(new Vector2(PosX, PosY));
        TooltipPanel.SetSize(new Vector2(440f * AspectX, 100f * AspectY));

        Sprite Image1 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image1);
        Image1.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledUpwardBar);
        TooltipImages.Add(Image1);
        Image1.ScreenPosition = new Rect(PosX - 100f * AspectX, PosY - 85f * AspectY, Image1.TexturePosition.width * AspectX, Image1.TexturePosition.height * AspectY);

        Sprite Image2 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image2);
        Image2.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledDownwardBar);
        TooltipImages.Add(Image2);
        Image2.ScreenPosition = new Rect(PosX - 50f * AspectX, PosY - 85f * AspectY, Image2.TexturePosition.width * AspectX, Image2.TexturePosition.height * AspectY);

        Sprite Image3 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image3);
        Image3.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledUpwardBar);
        TooltipImages.Add(Image3);
        Image3.ScreenPosition = new Rect(PosX + 0f * AspectX, PosY - 85f * AspectY, Image3.TexturePosition.width * AspectX, Image3.TexturePosition.height * AspectY);

        Sprite Image4 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image4);
        Image4.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledDownwardBar);
        TooltipImages.Add(Image4);
        Image4.ScreenPosition = new Rect(PosX + 50f * AspectX, PosY - 85f * AspectY, Image4.TexturePosition.width * AspectX, Image4.TexturePosition.height * AspectY);

        Sprite Image5 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image5);
        Image5.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledUpwardBar);
        TooltipImages.Add(Image5);
        Image5.ScreenPosition = new Rect(PosX + 100f * AspectX, PosY - 85f * AspectY, Image5.TexturePosition.width * AspectX, Image5.TexturePosition.height * AspectY);

        Sprite Image6 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image6);
        // Grey box 185 units left of and 105 above the anchor; it is pushed before the translucent
        // box and hand that sit on it.
        Image6.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_GreyOpaqueStroked9Slice);
        TooltipImages.Add(Image6);
        Image6.ScreenPosition = new Rect(PosX - 185f * AspectX, PosY - 105f * AspectY, Image6.TexturePosition.width * AspectX, Image6.TexturePosition.height * AspectY);

        Sprite Image7 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image7);
        Image7.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SemiTransparent9Slice);
        TooltipImages.Add(Image7);
        Image7.ScreenPosition = new Rect(PosX - 195f * AspectX, PosY - 87f * AspectY, Image7.TexturePosition.width * AspectX, Image7.TexturePosition.height * AspectY);

        Sprite Image8 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image8);
        Image8.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_TutorialHand);
        TooltipImages.Add(Image8);
        Image8.ScreenPosition = new Rect(PosX - 205f * AspectX, PosY - 75f * AspectY, Image8.TexturePosition.width * AspectX, Image8.TexturePosition.height * AspectY);
    }

    /// <summary>
    /// Short tooltip: the message plus a grey box, translucent box and hand at the right of the
    /// panel, with no bar or dash row.
    /// </summary>
    public static void SetupTooltip4()
    {
        float ExtraX = TooltipOffset * GUIAtlas.AspectMod.x;
        float PosX = Screen.width - 190f * GUIAtlas.AspectMod.x + ExtraX;
        float PosY = 120f * GUIAtlas.AspectMod.y;

        float AspectX = GUIAtlas.AspectMod.x;
        float AspectY = GUIAtlas.AspectMod.y;

        if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
        {
            TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_TapToStop);
        }
        else
        {
            TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_RollTouchForPrecision);
        }
        TooltipMessage.ScreenPosition = new Rect(PosX - 190f * AspectX, PosY - 25f * AspectY, TooltipMessage.TexturePosition.width * AspectX, TooltipMessage.TexturePosition.height * AspectY);
        TooltipPanel.SetPosition(new Vector2(PosX, PosY));
        TooltipPanel.SetSize(new Vector2(440f * AspectX, 100f * AspectY));

        Sprite Image1 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image1);
        Image1.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_GreyOpaqueStroked9Slice);
        TooltipImages.Add(Image1);
        Image1.ScreenPosition = new Rect(PosX + 90f * AspectX, PosY - 105f * AspectY, Image1.TexturePosition.width * AspectX, Image1.TexturePosition.height * AspectY);

        Sprite Image2 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image2);
        Image2.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SemiTransparent9Slice);
        TooltipImages.Add(Image2);
        Image2.ScreenPosition = new Rect(PosX + 95f * AspectX, PosY - 87f * AspectY, Image2.TexturePosition.width * AspectX, Image2.TexturePosition.height * AspectY);

        Sprite Image3 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image3);
        Image3.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_TutorialHand);
        TooltipImages.Add(Image3);
        Image3.ScreenPosition = new Rect(PosX + 85f * AspectX, PosY - 75f * AspectY, Image3.TexturePosition.width * AspectX, Image3.TexturePosition.height * AspectY);
    }

    /// <summary>
    /// Message and a single lightning-bolt image to its right; the message does not depend on the
    /// control scheme.
    /// </summary>
    public static void SetupTooltip5()
    {
        float ExtraX = TooltipOffset * GUIAtlas.AspectMod.x;
        float PosX = Screen.width - 190f * GUIAtlas.AspectMod.x + ExtraX;
        float PosY = 120f * GUIAtlas.AspectMod.y;

        float AspectX = GUIAtlas.AspectMod.x;
        float AspectY = GUIAtlas.AspectMod.y;

        TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_FlashPickupRunFast);
        TooltipMessage.ScreenPosition = new Rect(PosX - 190f * AspectX, PosY - 25f * AspectY, TooltipMessage.TexturePosition.width * AspectX, TooltipMessage.TexturePosition.height * AspectY);
        TooltipPanel.SetPosition(new Vector2(PosX, PosY));
        TooltipPanel.SetSize(new Vector2(440f * AspectX, 100f * AspectY));

        Sprite Image1 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image1);
        Image1.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_LightningBolt);
        TooltipImages.Add(Image1);
        Image1.ScreenPosition = new Rect(PosX + 100f * AspectX, PosY - 40f * AspectY, Image1.TexturePosition.width * AspectX, Image1.TexturePosition.height * AspectY);
    }

    /// <summary>
    /// Same three-sprite layout as tooltip 4, with a different pair of messages.
    /// </summary>
    public static void SetupTooltip6()
    {
        float ExtraX = TooltipOffset * GUIAtlas.AspectMod.x;
        float PosX = Screen.width - 190f * GUIAtlas.AspectMod.x + ExtraX;
        float PosY = 120f * GUIAtlas.AspectMod.y;

        float AspectX = GUIAtlas.AspectMod.x;
        float AspectY = GUIAtlas.AspectMod.y;

        if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
        {
            TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_TouchHoldPauseRedraw);
        }
        else
        {
            TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_RollTouchToControlSpeed);
        }
        TooltipMessage.ScreenPosition = new Rect(PosX - 190f * AspectX, PosY - 25f * AspectY, TooltipMessage.TexturePosition.width * AspectX, TooltipMessage.TexturePosition.height * AspectY);
        TooltipPanel.SetPosition(new Vector2(PosX, PosY));
        TooltipPanel.SetSize(new Vector2(440f * AspectX, 100f * AspectY));

        Sprite Image1 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image1);
        Image1.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_GreyOpaqueStroked9Slice);
        TooltipImages.Add(Image1);
        Image1.ScreenPosition = new Rect(PosX + 90f * AspectX, PosY - 105f * AspectY, Image1.TexturePosition.width * AspectX, Image1.TexturePosition.height * AspectY);

        Sprite Image2 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image2);
        Image2.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SemiTransparent9Slice);
        TooltipImages.Add(Image2);
        Image2.ScreenPosition = new Rect(PosX + 95f * AspectX, PosY - 87f * AspectY, Image2.TexturePosition.width * AspectX, Image2.TexturePosition.height * AspectY);

        Sprite Image3 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image3);
        Image3.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_TutorialHand);
        TooltipImages.Add(Image3);
        Image3.ScreenPosition = new Rect(PosX + 85f * AspectX, PosY - 75f * AspectY, Image3.TexturePosition.width * AspectX, Image3.TexturePosition.height * AspectY);
    }

    /// <summary>
    /// Same bars, grey box, translucent box and hand as tooltip 3; only the messages and the
    /// message offset of -100 differ.
    /// </summary>
    public static void SetupTooltip7()
    {
        float ExtraX = TooltipOffset * GUIAtlas.AspectMod.x;
        float PosX = Screen.width - 190f * GUIAtlas.AspectMod.x + ExtraX;
        float PosY = 120f * GUIAtlas.AspectMod.y;

        float AspectX = GUIAtlas.AspectMod.x;
        float AspectY = GUIAtlas.AspectMod.y;

        if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
        {
            TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_DrawSlowlyForPreciseControl);
        }
        else
        {
            TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_SteerToAvoidObstacles);
        }
        TooltipMessage.ScreenPosition = new Rect(PosX - 100f * AspectX, PosY - 25f * AspectY, TooltipMessage.TexturePosition.width * AspectX, TooltipMessage.TexturePosition.height * AspectY);
        TooltipPanel.SetPosition(new Vector2(PosX, PosY));
        TooltipPanel.SetSize(new Vector2(440f * AspectX, 100f * AspectY));

        Sprite Image1 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image1);
        Image1.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledUpwardBar);
        TooltipImages.Add(Image1);
        Image1.ScreenPosition = new Rect(PosX - 100f * AspectX, PosY - 85f * AspectY, Image1.TexturePosition.width * AspectX, Image1.TexturePosition.height * AspectY);

        Sprite Image2 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image2);
        Image2.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledDownwardBar);
        TooltipImages.Add(Image2);
        Image2.ScreenPosition = new Rect(PosX - 50f * AspectX, PosY - 85f * AspectY, Image2.TexturePosition.width * AspectX, Image2.TexturePosition.height * AspectY);

        Sprite Image3 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image3);
        Image3.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledUpwardBar);
        TooltipImages.Add(Image3);
        Image3.ScreenPosition = new Rect(PosX + 0f * AspectX, PosY - 85f * AspectY, Image3.TexturePosition.width * AspectX, Image3.TexturePosition.height * AspectY);

        Sprite Image4 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image4);
        Image4.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledDownwardBar);
        TooltipImages.Add(Image4);
        Image4.ScreenPosition = new Rect(PosX + 50f * AspectX, PosY - 85f * AspectY, Image4.TexturePosition.width * AspectX, Image4.TexturePosition.height * AspectY);

        Sprite Image5 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image5);
        Image5.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledUpwardBar);
        TooltipImages.Add(Image5);
        Image5.ScreenPosition = new Rect(PosX + 100f * AspectX, PosY - 85f * AspectY, Image5.TexturePosition.width * AspectX, Image5.TexturePosition.height * AspectY);

        Sprite Image6 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image6);
        Image6.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_GreyOpaqueStroked9Slice);
        TooltipImages.Add(Image6);
        Image6.ScreenPosition = new Rect(PosX - 185f * AspectX, PosY - 105f * AspectY, Image6.TexturePosition.width * AspectX, Image6.TexturePosition.height * AspectY);

        Sprite Image7 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image7);
        Image7.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SemiTransparent9Slice);
        TooltipImages.Add(Image7);
        Image7.ScreenPosition = new Rect(PosX - 195f * AspectX, PosY - 87f * AspectY, Image7.TexturePosition.width * AspectX, Image7.TexturePosition.height * AspectY);

        Sprite Image8 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image8);
        Image8.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_TutorialHand);
        TooltipImages.Add(Image8);
        Image8.ScreenPosition = new Rect(PosX - 205f * AspectX, PosY - 75f * AspectY, Image8.TexturePosition.width * AspectX, Image8.TexturePosition.height * AspectY);
    }

    /// <summary>
    /// Message and a single rampage image 115 units right of the anchor; the message does not
    /// depend on the control scheme.
    /// </summary>
    public static void SetupTooltip8()
    {
        float ExtraX = TooltipOffset * GUIAtlas.AspectMod.x;
        float PosX = Screen.width - 190f * GUIAtlas.AspectMod.x + ExtraX;
        float PosY = 120f * GUIAtlas.AspectMod.y;

        float AspectX = GUIAtlas.AspectMod.x;
        float AspectY = GUIAtlas.AspectMod.y;

        TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_RampagePowerupToAttack);
        TooltipMessage.ScreenPosition = new Rect(PosX - 190f * AspectX, PosY - 25f * AspectY, TooltipMessage.TexturePosition.width * AspectX, TooltipMessage.TexturePosition.height * AspectY);
        TooltipPanel.SetPosition(new Vector2(PosX, PosY));
        TooltipPanel.SetSize(new Vector2(440f * AspectX, 100f * AspectY));

        Sprite Image1 = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(HUDLayer, Image1);
        Image1.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Rampage);
        TooltipImages.Add(Image1);
        Image1.ScreenPosition = new Rect(PosX + 115f * AspectX, PosY - 40f * AspectY, Image1.TexturePosition.width * AspectX, Image1.TexturePosition.height * AspectY);
    }

    public static void SetupTooltip9()
    {
    }

    public static void Close()
    {
    }

    /// <summary>
    /// Starts the end-of-frame input loop and the 1.5 s input delay on this instance. The static
    /// sprites from Setup must exist by the end of the first frame, because DoUpdate writes Fader's
    /// alpha every frame.
    /// </summary>
    private void Awake()
    {
        LastTouchPosition = new Vector2(0f, 0f);
        DTimer = 0f;
        StartCoroutine(CoroutineUpdate());
        StartCoroutine(IntroReadyTimer());
    }

    // Only run updates right before the end of the frame.
    IEnumerator CoroutineUpdate()
    {
        // Runs for the life of this component; stopping it would freeze both input handling and
        // fader updates.
        while (true)
        {
            yield return new WaitForEndOfFrame();
            DoUpdate();
        }
    }

    IEnumerator IntroReadyTimer()
    {
        IntroReady = false;
        // WaitForSeconds counts scaled time, so a timeScale change also changes when input is
        // first accepted.
        yield return new WaitForSeconds(1.5f);
        IntroReady = true;
    }

    /// <summary>
    /// Samples the left mouse button once per frame and hands this and last frame's states to
    /// DoClick, which compares them to detect press and release edges.
    /// </summary>
    private void DoUpdate()
    {
        if (IntroReady)
        {
            // mouseDownLastFrame is not updated while input is gated, so a button already held
            // when IntroReady turns true counts as a new press.
            mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
            DoClick();
            mouseDownLastFrame = mouseDownThisFrame;
        }

        // The fader darkens the screen at 0.9 while the intro card shows; otherwise it follows the
        // level fade set elsewhere.
        if (IsIntro)
        {
            Fader.Alpha = 0.9f;
        }

        else
        {
            Fader.Alpha = CritterEscape.LevelFadeAlpha;
        }
    }

    /// <summary>
    /// Flips HUD visibility and redraws at once. Showing again restores the pause button; the
    /// joystick alpha returns only on the next drag frame in DoClick.
    /// </summary>
    public static void ToggleHudDisplay()
    {
        Debug.Log("Toggling Hud Visibility");
        HideHudElements = !HideHudElements;
        Redraw(Screen.width, Screen.height);

    }

    /// <summary>
    /// Turns mouse or single-touch input into HUD actions. A press either dismisses the intro or
    /// starts a drag; a release either pauses or ends the drag; each held frame updates the drag
    /// vector and DMagnitude.
    /// </summary>
    public void DoClick()
    {
        // Unity reports mousePosition from the bottom-left while the HUD rects use a top-left
        // origin, so y is flipped before any hit test.
        var mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        if (!mouseDownLastFrame && mouseDownThisFrame)
        {

            // Press point kept so the release can check that both ends of a tap lie on the pause
            // button.
            mouseDown = new Vector2(mousePos.x, mousePos.y);

            // Dismissing the intro hides every card sprite at once instead of fading, clears the
            // level fade so the fader goes transparent, and on prologue level 1 opens the first
            // tooltip.
            if (IsIntro)
            {
                CritterEscape.ModalScreenIsActive = false;
                IsIntro = false;
                CritterEscape.LevelFadeAlpha = 0f;
                MainPanel.SetAlpha(0f);
                PanelCoverBR.Alpha = 0f;
                PanelCoverBL.Alpha = 0f;
                PanelCoverBC.Alpha = 0f;
                PanelCoverBD.Alpha = 0f;
                PanelCoverLD.Alpha = 0f;
                TapToContinue.Alpha = 0f;
                IntroImage.Alpha = 0f;
                IntroTitle.Alpha = 0f;
                IntroText.Alpha = 0f;

                if (CritterEscape.CurrentPrologueLevel == 1)
                {
                    ActivateTooltip(1);
                }
            }

            else
            {
                // A new press stops swipe continuation and restarts the swipe timer.
                CritterEscape.ContinueMoving = false;
                DTimer = 0f;

                DFocused = true;
                // Presses on the pause button still set DFocused, but never move the joystick
                // focus.
                if ((!Pause.ScreenPosition.Contains(mousePos)))
                {
                    if ((CritterEscape.ControlScheme == CritterEscape.ControlSchemes.JoystickFixed) || (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.JoystickLoose))
                    {
                        // Joystick schemes recentre the ring on the finger at each new press.
                        CritterEscape.DFocus = new Vector2(mousePos.x, mousePos.y);
                        UpdateJoystick();
                    }
                }
            }
        }

        // Skipped while the intro is up, so drags and pause taps behind the card are ignored.
        if (!IsIntro)
        {
            if (mouseDownLastFrame && !mouseDownThisFrame)
            {
                mouseUp = new Vector2(mousePos.x, mousePos.y);

                // Disable Continuing Until Swipe Is Released
                if (DTimer >= SwipeTime)
                {
                    CritterEscape.ContinueMoving = false;
                }

                // Pausing needs both press and release inside the button, the player alive, and
                // gameplay running and not ended.
                if (Pause.ScreenPosition.Contains(mouseDown) && Pause.ScreenPosition.Contains(mouseUp))
                {
                    if (!CritterEscape.Player.HasDied)
                    {
                        if (CritterEscape.GameplayActive && !CritterEscape.GameplayEnded)
                        {
                            CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
                            // A near-zero timeScale stops scaled time in practice; gameplay is
                            // flagged inactive and the menu state is reset with "NONE" before the
                            // pause menu opens.
                            Time.timeScale = 1e-17f;
                            CritterEscape.GameplayActive = false;
                            CritterEscape.DisplayMenu("NONE");
                            CritterEscape.DisplayMenu("PauseMenu");
                        }
                    }
                }
                else
                {
                    // Any other release ends the drag; the zero-rect branches of the two updaters
                    // then hide the ring and knob in joystick schemes.
                    DFocused = false;
                    UpdateJoystick();
                    UpdateJoystickToggle();
                }
            }

            // Together with the release check: a flick shorter than SwipeTime keeps ContinueMoving
            // after release, while a 0.7 s hold has it cleared from 0.5 s on.
            if (DFocused && DTimer >= SwipeTime)
            {
                CritterEscape.ContinueMoving = false;
            }

            bool isMultiTouch = false;

            // Exactly two touches count as multi-touch; one or three take the single-touch path.
            if (Input.touchCount == 2)
            {
                isMultiTouch = true;
            }

            if ((!Pause.ScreenPosition.Contains(mousePos)) && DFocused)
            {
                if (!isMultiTouch)
                {
                    // DTimer only advances during a single-finger drag off the pause button.
                    DTimer += Time.deltaTime;

                    if (CritterEscape.Setting_SwipeEnabled && DTimer < SwipeTime)
                    {
                        // A move of more than about 2.24 pixels since last frame (squared distance
                        // 5) within the first SwipeTime seconds marks a swipe.
                        if (Mathf.Abs((LastTouchPosition - mousePos).sqrMagnitude) > 5f)
                        {
                            CritterEscape.ContinueMoving = true;
                        }
                    }

                    CritterEscape.DTouch = new Vector2(mousePos.x, mousePos.y);

                    float focusMagnitude = (CritterEscape.DTouch - CritterEscape.DFocus).sqrMagnitude;

                    // Joystick pieces are shown at 0.6 alpha only while dragging; a hidden HUD
                    // keeps them invisible.
                    if (!HideHudElements)
                    {
                        Joystick.Alpha = 0.6f;
                        JoystickToggle.Alpha = 0.6f;
                    }
                    // Unless the D-pad setting is fixed, a touch beyond the cap pulls DFocus
                    // toward it by the gap times deltaTime, about 1/60 of the gap per frame at 60
                    // fps, so the ring trails the finger. This test uses the unclamped distance.
                    if (!CritterEscape.Setting_FixedDPad && focusMagnitude > AdjAspectDiv)
                    {
                        CritterEscape.DFocus -= (CritterEscape.DFocus - CritterEscape.DTouch) * Time.deltaTime;
                        UpdateJoystick();
                    }
                    // Clamping keeps DMagnitude at most 1; it is a ratio of squared distances, so
                    // at half the cap distance it is 0.25.
                    if (focusMagnitude > AdjAspectDiv)
                    {
                        focusMagnitude = AdjAspectDiv;
                    }

                    CritterEscape.DMagnitude = focusMagnitude / AdjAspectDiv;

                    UpdateJoystickToggle();
                }
                else
                {
                    // A second finger collapses the drag vector to zero length and hides the
                    // joystick.
                    CritterEscape.DTouch = CritterEscape.DFocus;
                    Joystick.Alpha = 0f;
                    JoystickToggle.Alpha = 0f;
                }
            }

            // Updated on every non-intro frame, pressed or not, so the swipe check always compares
            // against the previous frame.
            LastTouchPosition = new Vector2(mousePos.x, mousePos.y);
        }
    }

    /// <summary>
    /// Seconds a press may last and still count as a swipe.
    /// </summary>
    protected float SwipeTime = 0.5f;
    protected Vector2 LastTouchPosition;
    protected Vector2 mouseDown;
    protected Vector2 mouseUp;
    protected bool mouseDownLastFrame;
    protected bool mouseDownThisFrame;
    /// <summary>
    /// Seconds of single-finger drag since the current press.
    /// </summary>
    protected float DTimer;
    /// <summary>
    /// AdjustedJoystickRadius is the squared ring radius in pixels and AdjAspectDiv the
    /// squared-distance cap for DMagnitude; both are set in Setup.
    /// </summary>
    public static float AdjustedJoystickRadius;
    public static float AdjAspectDiv;

    /// <summary>
    /// HUD atlas material, loaded per language in Setup and shared by the pause button, joystick,
    /// fader, panels and tooltip images.
    /// </summary>
    private static Material HUDAtlas;
    private static Material Prologue2Atlas;
}
