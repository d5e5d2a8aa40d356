/*
 * Turns two-finger gestures into a spell choice and casts that spell when a finger lifts. OnEnable
 * records each finger's world start position. Dragging the first of exactly two fingers compares
 * both fingers' directions from those starts to pick Fireball or Lightning, and pinching out far
 * enough picks Blizzard. Once spellId is set it stays fixed until the component is disabled.
 * UpdateCursor keeps the PlayerSpells cursor matching it, and lifting a finger casts the spell if
 * PlayerSpells reports the cursor as correct. Init must run before OnEnable, because Init
 * allocates posStart.
 */
using UnityEngine;
using Lean;

public class InputModeCastGesture : MonoBehaviour, IInputMode {
    private Camera camInput;

    /// <summary>
    /// World positions per finger index, captured on enable; the direction test measures movement
    /// from these.
    /// </summary>
    private Vector2[] posStart;

    /// <summary>
    /// -1 means no spell is chosen yet; any other value blocks further gesture recognition until
    /// OnDisable.
    /// </summary>
    private int spellId = -1;
    /// <summary>
    /// Spell whose cursor is currently shown, so UpdateCursor swaps the cursor only when spellId
    /// differs.
    /// </summary>
    private int cursorSpellId = -1;
    /// <summary>
    /// Product of all pinch ratios since the last disable; 1 means no net pinch.
    /// </summary>
    private float spellPinch = 1.0f;

    public bool On {
        get { return enabled; }
        set { enabled = value; }
    }

    private void Start() {

    }

    private void OnEnable() {
        for (int i=0; i< LeanTouch.Fingers.Count; ++i) {
            var spos = LeanTouch.Fingers[i].GetWorldPosition(0.0f, camInput);
            posStart[i] = spos;
        }
    }

    /// <summary>
    /// Clearing these three fields lets the next enable recognise a fresh gesture.
    /// </summary>
    private void OnDisable() {
        spellId = -1;
        cursorSpellId = -1;
        spellPinch = 1.0f;
        if (GlobalBehaviour<PlayerSpells>.HasInstance && GlobalBehaviour<PlayerSpells>.Instance.IsCasting) {
            GlobalBehaviour<PlayerSpells>.Instance.HideCursor(true);
        }
    }

    public void Init(PlayerInput input, Camera camGui) {
        camInput = camGui;
        posStart = new Vector2[PlayerInput.FingersMax];
    }

    public void OnFingerDown (LeanFinger finger) {

    }

    public void OnFingerUp (LeanFinger finger) {
        if (spellId != -1) {
            if (GlobalBehaviour<PlayerSpells>.Instance.SpellCursorCorrect) {
                GlobalBehaviour<PlayerSpells>.Instance.CastSpell(spellId);
            }
        }
    }

    public void OnFingerHeldDown (LeanFinger finger) {

    }

    public void OnFingerDragged (LeanFinger finger) {
        // Only finger 0's drag events drive recognition, so the check runs once per event even
        // with two fingers moving.
        if (finger.Index > 0) return;

        if (LeanTouch.Fingers.Count != 2) return;

        var pos0 = (Vector2)finger.GetWorldPosition(0.0f, camInput);
        var pos1 = (Vector2)LeanTouch.Fingers[1].GetWorldPosition(0.0f, camInput);

        // Scaled total movement of finger 0 since it touched down; it must exceed 50 before
        // direction is judged.
        var dist = finger.ScaledTotalDeltaMagnitude;

        if (dist > 50.0f && spellId == -1) {
            var diff0 = pos0 - posStart[0];
            var diff1 = pos1 - posStart[1];
            var dot0 = Vector2.Dot(diff0.normalized, Vector2.up);
            var dot1 = Vector2.Dot(diff1.normalized, Vector2.up);

            // The signed dots must agree within 0.1, so both fingers move the same way; one finger
            // up and one down gives 1 - (-1) = 2, which is rejected.
            var diffDot = Mathf.Max(dot0, dot1) - Mathf.Min(dot0, dot1);
            if (diffDot < 0.1f) {
                // After Abs, up and down count alike: both fingers straight up give 1 and pick
                // Fireball, and both sideways give 0 and pick Lightning; values between 0.2 and
                // 0.8 choose nothing.
                dot0 = Mathf.Abs(dot0);
                if (dot0 >= 0.8f) {
                    if (GlobalBehaviour<PlayerSpells>.Instance.ChargesLeft(SpellBook.FireballId)) {
                        spellId = SpellBook.FireballId;
                    }
                } else if (dot0 <= 0.2f) {
                    if (GlobalBehaviour<PlayerSpells>.Instance.ChargesLeft(SpellBook.LightningId)) {
                        spellId = SpellBook.LightningId;
                    }
                }
            }
        }

        UpdateCursor();
    }

    public void OnPinch(float pinchRelative) {
        if (GlobalBehaviour<PlayerSpells>.Instance.ChargesLeft(SpellBook.BlizzardId) && spellId == -1) {
            // Ratios multiply: 1.2, then 1.2, then 1.4 gives 2.016 and selects Blizzard.
            spellPinch *= pinchRelative;
            if (spellPinch >= 2.0f) {
                spellId = SpellBook.BlizzardId;
            }
        }
    }

    /// <summary>
    /// Called only from drag events, so a spell picked by pinch gets its cursor on the next drag.
    /// It shows the cursor when none is up, replaces it when a different spell is chosen, and hides
    /// it when no spell is chosen while IsCasting is true.
    /// </summary>
    private void UpdateCursor() {

        if (spellId > -1) {
            if (!GlobalBehaviour<PlayerSpells>.Instance.IsCasting) {
                GlobalBehaviour<PlayerSpells>.Instance.ShowCursor(spellId);
                cursorSpellId = spellId;
            } else {
                if (spellId != cursorSpellId) {
                    GlobalBehaviour<PlayerSpells>.Instance.HideCursor(true);
                    GlobalBehaviour<PlayerSpells>.Instance.ShowCursor(spellId);
                    cursorSpellId = spellId;
                }
            }
        } else {
            if (GlobalBehaviour<PlayerSpells>.Instance.IsCasting) {
                GlobalBehaviour<PlayerSpells>.Instance.HideCursor(true);
                cursorSpellId = -1;
            }
        }
    }
}
