/*
 * Plays a map's chat lines, one per state entry. ChatKeys is a comma list of "speaker|key" pairs.
 * Each entry advances the index variable, shows the speaker's portrait, types the localized line
 * with a typewriter effect and fires Next. When the map has no chat keys or the index runs past
 * the end, the action finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;

[ActionCategory("UI")]
public class CutScene : FsmStateAction {
    enum Who {
        Player,
        Assistant,
        Ghost,
    }

    [UIHint(UIHint.Variable)]
    public FsmInt idx;
    public UISprite Player;
    public UILabel PlayerSay;
    public UISprite NPC;
    public UILabel NPCSay;
    /// <summary>
    /// Maps each speaker to the sprite name put on a portrait; Assistant and Ghost both use the NPC
    /// sprite and label.
    /// </summary>
    Dictionary<Who, string> dict;
    /// <summary>
    /// Static, so it is shared by every CutScene action; it holds the typewriter of the line being
    /// typed.
    /// </summary>
    static TypewriterEffect current;
    public CutScene() {
        dict = new Dictionary<Who, string>();
        dict.Add(Who.Player, "Talking_Player");
        dict.Add(Who.Assistant, "Talking_Default");
        dict.Add(Who.Ghost, "Talking_Allies_6");
    }
    public override void Awake() {
        if (Application.isPlaying) {
            // Starts at -1 so that the first OnEnter increment lands on index 0.
            idx.Value = -1;
            Player._TweenAlpha(false);
            NPC._TweenAlpha(false);
            PlayerSay.text = string.Empty;
            NPCSay.text = string.Empty;
        }
    }
    public override void OnEnter() {
        if (string.IsNullOrEmpty(GameManager.CurrentPlayingGameMap.ChatKeys)) {
            Finish();
            return;
        }
        // An entry that arrives while a line is still typing completes that line and fires Next
        // without advancing idx.
        if (current && current.isActive) {
            current.Finish();
            Fsm.Event("Next");
            return;
        }
        idx.Value++;
        string[] keys = GameManager.CurrentPlayingGameMap.ChatKeys.Split(',');
        // For ChatKeys "0|a,1|b", idx 0 shows key a on the player side and idx 1 shows key b as
        // the assistant; idx 2 finishes.
        if (keys.Length > 0 && idx.Value >= 0 && idx.Value < keys.Length) {
            System.Action<UILabel, string> show = (label, msg) => {
                if (current) current.Finish();
                label.text = Localization.Get(msg);
                current = label.GetComponent<TypewriterEffect>();
                current.ResetToBeginning();
            };
            var pair = keys[idx.Value].Split('|');
            var who = (Who)int.Parse(pair[0]);
            var say = pair[1];
            if (who == Who.Player) {
                Player.spriteName = dict[who];
				Player.MakePixelPerfect();
                Player._TweenAlpha(true, 0.25f);
                show(PlayerSay, say);
            } else {
                NPC.spriteName = dict[who];
				NPC.MakePixelPerfect();
                NPC._TweenAlpha(true, 0.25f);
                show(NPCSay, say);
            }
            Fsm.Event("Next");
        } else {
            Finish();
        }
    }
}
