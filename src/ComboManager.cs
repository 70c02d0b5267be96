/*
 * Singleton combo counter. The first instance is kept and any later one destroys its GameObject.
 * Each increase restarts a 10-second countdown, which Update runs down with
 * TimeManager.DeltaTime(false), and the combo resets to 0 when it expires. Every change copies the
 * count into the global PlayMaker int "GAMING_COMBO" and may play a milestone sound.
 * DamageModifier turns the count into a damage multiplier.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComboManager : MonoBehaviour 
{
    protected const float COMBO_DURATION = 10;

    protected static ComboManager m_Instance;
    public static ComboManager Instance
    {
        get { return m_Instance; }
    }

    protected int m_Combo;
    public int Combo
    {
        get { return m_Combo; }
        set 
        {
            if (m_Combo != value)
            {
                // Only an increase refreshes the timer; for example, going from 4 to 5 sets it to
                // 10 seconds. A decrease, including the reset to 0, leaves the timer as it is.
                if (m_Combo < value) m_Combo_Reset_Duration = COMBO_DURATION;
                m_Combo = value;
                GAMING_COMBO.Value = m_Combo;
                PlayComboAudio(m_Combo);
            }
        }
    }

    protected HutongGames.PlayMaker.FsmInt m_GAMING_COMBO; 
    protected HutongGames.PlayMaker.FsmInt GAMING_COMBO
    {
        get
        {
            if (m_GAMING_COMBO == null)
            {
                // The global variable is looked up on first use and cached afterward.
                m_GAMING_COMBO = HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("GAMING_COMBO");
            }
            return m_GAMING_COMBO;
        }
    }

    public List<AudioClip> audioList = new List<AudioClip>();

    protected float m_Combo_Reset_Duration;
   
    protected void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    protected void Update ()
    {
        // The timer counts only while it is positive, so after a reset it stays idle until the
        // next increase.
        if (m_Combo_Reset_Duration > 0)
        {
            m_Combo_Reset_Duration -= TimeManager.DeltaTime(false);
            if (m_Combo_Reset_Duration <= 0)
            {
                Combo = 0;
            }
        }
    }

    private void PlayComboAudio(int combo)
    {
        // Only exact multiples from 10 to 90 play a sound: 10 uses audioList[0] and 90 uses
        // audioList[8]. audioList therefore needs at least nine clips, and any other count is
        // silent.
        switch (combo)
        {
            case 10:
                Messenger.Broadcast<AudioClip>("PlayAudioEffect", audioList[0]);
                break;
            case 20:
                Messenger.Broadcast<AudioClip>("PlayAudioEffect", audioList[1]);
                break;
            case 30:
                Messenger.Broadcast<AudioClip>("PlayAudioEffect", audioList[2]);
                break;
            case 40:
                Messenger.Broadcast<AudioClip>("PlayAudioEffect", audioList[3]);
                break;
            case 50:
                Messenger.Broadcast<AudioClip>("PlayAudioEffect", audioList[4]);
                break;
            case 60:
                Messenger.Broadcast<AudioClip>("PlayAudioEffect", audioList[5]);
                break;
            case 70:
                Messenger.Broadcast<AudioClip>("PlayAudioEffect", audioList[6]);
                break;
            case 80:
                Messenger.Broadcast<AudioClip>("PlayAudioEffect", audioList[7]);
                break;
            case 90:
                Messenger.Broadcast<AudioClip>("PlayAudioEffect", audioList[8]);
                break;
        }

    }

    public float DamageModifier
    {
        // Each combo step adds 1%, and the result is clamped to the range 1 to 1.5. For example,
        // combo 20 gives 1.2, and 50 or more gives 1.5.
        get { return Mathf.Clamp(1 + Combo * 0.01f, 1, 1.5f); }
    }
}
