/*
 * Each frame, moves the player toward the position the joystick's Posi_Scaled asks for. Longer
 * moves are swept with a collider cast so stars along the way are collected and an arrow in the
 * path stops the player at contact. Touching an arrow starts the death sequence: it sets the
 * PlayerDead state, stops time, swaps the skin sprites and, after half a real second, opens game
 * over. A new high score also starts a looping hop animation on Anchor that runs while the state
 * stays PlayerDead.
 */
using System;
using System.Collections;
using UnityEngine;

public class _Game_Player_Update_1_ETC : MonoBehaviour
{
    private _Game_Data MainData;

    private _Game_Player_1_Data data;
    public Transform TRF;

    private float timer_Color;

    private SpriteRenderer bgSPR;

    private SpriteRenderer ingameSPR;

    private IEnumerator Coroutine_Animation_PlayerDead;

    /// <summary>
    /// Reused hit buffer for the collider cast, which stores at most 100 hits.
    /// </summary>
    private RaycastHit2D[] Result = new RaycastHit2D[100];

    public Vector3 Anchor_Ori = Vector3.zero;
    public Transform Anchor;
    private IEnumerator Coroutine_Animation_NewHighScore;

    private void Start()
    {
        MainData = _Game_Data._Instance;
        data = MainData.Player;
    }

    private void OnEnable()
    {
        // Anchor_Ori stays zero until the high-score animation records it, and is used to put
        // Anchor back when this component is enabled or disabled.
        if (Anchor_Ori != Vector3.zero)
        {
            Anchor.transform.position = Anchor_Ori;
        }
    }
    private void OnDisable()
    {
        if (Anchor_Ori != Vector3.zero)
        {
            Anchor.transform.position = Anchor_Ori;
        }

    }

    private void LateUpdate()
    {
        // Clears hits from the previous cast; when slot 0 is empty there is nothing to clear.
        if (Result[0].collider != null)
        {
            Array.Clear(Result, 0, Result.Length);
        }
        if (MainData.GameState == _Enum_GameState.PlayerDead)
        {
            return;
        }

        // The offset from the current position to the target point Field_Radi * Posi_Scaled.
        Vector2 dir = data.Field_Radi * data.Posi_Scaled - (Vector2)TRF.position;
        if (dir == Vector2.zero)
        {
            return;
        }
        // Moves of 0.2 units or more are swept first, and shorter ones jump straight to the target
        // at the end.
        if (dir.magnitude >= 0.2f)
        {
            float dMagnit = dir.magnitude;

            dir = dir.normalized;

            int Count = data.Col.Cast(dir, Result, dMagnit);
            for (int i = 0; i < Count; i++)
            {
                if (Result[i].collider != null)
                {
                    // A hit on an object farther than Field_Radi from the world origin ends the
                    // frame without moving the player.
                    if (Result[i].transform.position.magnitude > data.Field_Radi)
                    {
                        return;
                    }
                    if (Result[i].collider.CompareTag("Arrow"))
                    {
                        // Steps 0.1 units at a time toward the arrow until within 0.3 of the hit
                        // point, then runs the arrow contact and syncs Posi_Scaled to where the
                        // player stopped.
                        for (float x = 0f; x < Result[i].distance; x += 0.1f)
                        {
                            if ((TRF.position - (Vector3)Result[i].point).magnitude < 0.3f)
                            {
                                OnTriggerStay2D(Result[i].collider);
                                data.Posi_Scaled = TRF.position / data.Field_Radi;
                                break;
                            }
                            TRF.position += 0.1f * (Vector3)dir;
                        }

                        // After any arrow hit, the final repositioning is skipped so the player
                        // stays at the stepped position.
                        return;
                    }
                    if (Result[i].collider.CompareTag("Star"))
                    {
                        // Stars are collected on the way and the sweep goes on to later hits.
                        OnTriggerStay2D(Result[i].collider);
                        continue;
                    }

                }
            }
        }
        TRF.position = data.Field_Ori + data.Field_Radi * (Vector3)data.Posi_Scaled;
    }

    /// <summary>
    /// Called both by physics and by the sweep in LateUpdate.
    /// </summary>
    private void OnTriggerStay2D(Collider2D Col)
    {
        if (Col.CompareTag("Star"))
        {
            _Game_Star_0_Data star = Col.GetComponent<_Game_Star_0_Data>();
            // The star's value goes to the stored total, a PlayerPrefs in-game counter and the
            // item manager's counter.
            _Data._Instance._AddStar(star.Number_of_Star);

            int CachingStarScore = PlayerPrefs.GetInt("Number_GetStar_inGame", 0);
            PlayerPrefs.SetInt("Number_GetStar_inGame", CachingStarScore + star.Number_of_Star);

            _Game_Manager_3_Item._Instance._Number_getStar += star.Number_of_Star;

            // The star is parked 1.5 radii above the origin and deactivated, and the manager's
            // star reference is cleared.
            Col.transform.position = Vector3.up * data.Field_Radi * 1.5f;
            Col.gameObject.SetActive(false);
            _Game_Manager_3_Item._Instance._Star = null;
        }
        else if (Col.CompareTag("Arrow"))
        {
            // Only one death sequence runs at a time; the handle is cleared when it ends.
            if (Coroutine_Animation_PlayerDead != null)
            {
                return;
            }
            Coroutine_Animation_PlayerDead = Animation_PlayerDead();
            StartCoroutine(Coroutine_Animation_PlayerDead);
        }
    }

    IEnumerator Animation_PlayerDead()
    {
        if (_Game_Menu_Pause._Instance != null && _Game_Menu_Pause._Instance.gameObject.activeSelf)
        {
            _Game_Menu_Pause._Instance.gameObject.SetActive(false);
        }

        _Game_Data._Instance.GameState = _Enum_GameState.PlayerDead;

        _Main_Manager_1_Event._Instance._Event_Touch_Disable();
        // With timeScale at 0, the wait below and the hop animation both use real or unscaled
        // time.
        Time.timeScale = 0f;

        bool isCustom = true;
        if (_Data._Instance.SkinIndex_Player >= 2)
        {
            isCustom = false;
            if (bgSPR == null)
            {
                bgSPR = _Main_Manager_2_Background._Instance.Skin_Player.GetComponent<SpriteRenderer>();
            }
        }

        // A game timer above the stored high score picks the high-score sprites and the hop
        // animation; otherwise the dead sprites are used. Custom skins keep their sprites.
        if (_Game_Data._Instance.timer_Game > _Data._Instance.Score_High)
        {
            if (!isCustom)
            {
                data.MainImage.GetComponent<SpriteRenderer>().sprite = _Manager_1_Skin._Instance.Skin_Player[_Data._Instance.SkinIndex_Player].Prefab_Sprite_HighScore;
                bgSPR.sprite = _Manager_1_Skin._Instance.Skin_Player[_Data._Instance.SkinIndex_Player].Prefab_Sprite_HighScore;
            }

            // Any running hop is stopped before a new one starts, so only one drives Anchor.
            if (Coroutine_Animation_NewHighScore != null)
            {
                StopCoroutine(Coroutine_Animation_NewHighScore);
                Coroutine_Animation_NewHighScore = null;
            }
            Coroutine_Animation_NewHighScore = Animation_NewHighScore();

            StartCoroutine(Coroutine_Animation_NewHighScore);
        }
        else
        {
            if (!isCustom)
            {
                data.MainImage.GetComponent<SpriteRenderer>().sprite = _Manager_1_Skin._Instance.Skin_Player[_Data._Instance.SkinIndex_Player].Prefab_Sprite_Dead;
                bgSPR.sprite = _Manager_1_Skin._Instance.Skin_Player[_Data._Instance.SkinIndex_Player].Prefab_Sprite_Dead;
            }
        }

        _Manager_2_Sound._Instance._GetSoundObject(PrefabSound._GameOver_1_HighScoreFail);

        yield return new WaitForSecondsRealtime(0.5f);

        // The same comparison is made again to add the success sound after the delay.
        if (_Game_Data._Instance.timer_Game > _Data._Instance.Score_High)
        {
            _Manager_2_Sound._Instance._GetSoundObject(PrefabSound._GameOver_2_HighScoreSuccess);
        }
        _Main_Manager_1_Event._Instance._Event_Touch_Enable();

        _Game_Manager_1_Menu._Instance._GameOver();
        Coroutine_Animation_PlayerDead = null;
    }
    IEnumerator Animation_NewHighScore()
    {
        // The world position is recorded only on the first run, for the enable and disable resets.
        if (Anchor_Ori == Vector3.zero)
        {
            Anchor_Ori = Anchor.transform.position;
        }
        var Ori = Anchor.localPosition;
        float Speed = 3f;

        float zRota = 0f;
        float zRota_Direction = 1f;
        Anchor.localRotation = Quaternion.Euler(0f, 0f, zRota_Direction * zRota);

        float Bottom = Ori.y;
        float Height = Bottom + 0.5f;
        // Alternates two hops for as long as the player stays dead. One ends when local y passes
        // Bottom + 0.5; the mirrored one ends when x passes back over Ori.x and is snapped to it.
        while (MainData.GameState == _Enum_GameState.PlayerDead)
        {
            while (true)
            {
                yield return null;

                // Unscaled time, because timeScale is 0, multiplied by the factor that
                // _Check_IsPaused returns.
                float dTime = Time.unscaledDeltaTime * _Data._Instance._Check_IsPaused();

                // Tilts 30 degrees per second while rising along Anchor's tilted up axis at Speed
                // 3.
                zRota += 30f * dTime;
                Anchor.localRotation = Quaternion.Euler(0f, 0f, zRota_Direction * zRota);

                Anchor.localPosition += Anchor.up * Speed * dTime;
                if (zRota_Direction == 1f)
                {
                    if (Anchor.localPosition.y > Height)
                    {
                        break;
                    }
                }
                else
                {
                    if (Anchor.localPosition.x > Ori.x)
                    {
                        Anchor.localPosition = new Vector3(Ori.x, Anchor.localPosition.y, 0f);
                        break;
                    }
                }
            }

            // The fall straightens the tilt at 40 degrees per second and drops at 3.6 units per
            // second until reaching Bottom.
            while (Anchor.localPosition.y > Bottom)
            {
                yield return null;
                float dTime = Time.unscaledDeltaTime * _Data._Instance._Check_IsPaused();

                if (zRota > 0f)
                {
                    zRota -= 40f * dTime;
                    if (zRota < 0f)
                    {
                        zRota = 0;
                    }

                    Anchor.localRotation = Quaternion.Euler(0f, 0f, zRota_Direction * zRota);
                }
                Anchor.localPosition += -Vector3.up * dTime * Speed * 1.2f;
            }
            Anchor.localPosition = new Vector3(Anchor.localPosition.x, Bottom, 0f);
            // The tilt direction flips so the next hop mirrors this one.
            zRota_Direction *= -1f;
            zRota = 0f;
        }
        // Once the state leaves PlayerDead, the pose is restored and the handle cleared.
        Anchor.localPosition = Ori;
        Anchor.localRotation = Quaternion.identity;
        Coroutine_Animation_NewHighScore = null;
    }
}
