/*
 * Drives the arrow-spawning game loop as a singleton component. Update alternates two kinds of
 * coroutine through the shared Coroutine field: Pattern_Free fires aimed bursts whose gap shrinks
 * as its level grows, then Pattern_Numbering picks and starts one of sixteen PatternN coroutines,
 * each ending in WaitArrowRemain. WaitArrowRemain clears Coroutine, which lets Update start the
 * next Pattern_Free. Arrows come from a reusable pool, and two counters track how many arrows a
 * pattern made and how many remain, so the next step can wait for the field to thin out. Debug
 * buttons can pin the cycle to one chosen pattern and level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using _NM_Enumerator.Base._Manager;

public class _Game_Manager_2_Arrow : _Singleton<_Game_Manager_2_Arrow>
{
    // Component
    private int Pattern_Number = 1;
    private int Pattern_Level = 1;
    /// <summary>
    /// Level passed to the next Pattern_Free; Update_CheckCoroutine raises it by one after each
    /// start, so free rounds grow steadily faster.
    /// </summary>
    private int Pattern_Level_Free = 1;
    public _Button Debug_Button_ShowList;
    private _Button[] Debug_Button_Patterns;
    private IEnumerator Coroutine;
    /// <summary>
    /// Seconds taken off Pattern_Free's per-arrow delay for each level above 1; the debug buttons
    /// keep it at 0.01 or more.
    /// </summary>
    private float Debug_Interval = 0.05f;
    /// <summary>
    /// Arrow count of Pattern_Free's second burst in each round; the debug buttons keep it at 1 or
    /// more.
    /// </summary>
    private int Debug_Number = 8;

    /// <summary>
    /// Counts arrows created since it was last zeroed; WaitArrowRemain and Pattern_Free then
    /// replace it with a fraction of that count to use as the threshold for moving on.
    /// </summary>
    private int Number_Arrow_NextStage;
    /// <summary>
    /// Raised by one for every arrow created and zeroed by _Reset; the wait loops move on once it
    /// falls to the threshold held in Number_Arrow_NextStage.
    /// </summary>
    public int _Number_Arrow_Remain;
    private bool isDebuging = false;
    /// <summary>
    /// Progress counter, 1 to 15, that picks which pattern groups Pattern_Numbering draws from; it
    /// is checked before it is raised.
    /// </summary>
    private int Step_Stage = 1;

    /// <summary>
    /// Scratch list of candidate pattern iterators, filled and cleared inside a single
    /// Pattern_Numbering call.
    /// </summary>
    private List<IEnumerator> list_Pattern = new List<IEnumerator>();
    private _Game_Data data;
    private _Manager_1_Skin mSkin;

    // Structure
    public List<_Game_Arrow_1_Data> Pool_Arrow = new List<_Game_Arrow_1_Data>();
    public GameObject Prefab_Arrow;
    public GameObject Hierarchy_Pool_Arrow;
    /// <summary>
    /// Number of pool entries the spawners search; raised together with each Pool_Arrow.Add, so it
    /// matches Pool_Arrow.Count as long as Start filled the list.
    /// </summary>
    private int Pool_Range;
    /// <summary>
    /// Radius of the spawn ring, set once to 1.2 times the player's field radius on the first
    /// Update; while it is 0, _RemoveAllArrow does nothing.
    /// </summary>
    private float Distance = 0f;
    /// <summary>
    /// Pool slot used last; the next search starts just after it, so reuse moves round the pool.
    /// </summary>
    private int index_Last;

    /// <summary>
    /// Shuffled spawn points that SpawnArrow_SetPosi fills and SpawnArrow_GetRandomPosi takes from
    /// without repeats.
    /// </summary>
    private List<Vector3> listPosi = new List<Vector3>();

    /// <summary>
    /// Cached waits that delayTime hands out, so each yield reuses one instance instead of making a
    /// new WaitForSeconds.
    /// </summary>
    private WaitForSeconds Delay_1 = new WaitForSeconds(1f);
    private WaitForSeconds Delay_05 = new WaitForSeconds( 0.5f );
    private WaitForSeconds Delay_01 = new WaitForSeconds(0.1f);
    private WaitForSeconds Delay_005 = new WaitForSeconds( 0.05f );
    private WaitForSeconds Delay_001 = new WaitForSeconds(0.01f);




    // Function
    protected override void Awake()
    {
        base.Awake();


        // Each child of the show-list button must carry a _Button; child ii later selects pattern
        // ii + 1, and all of them start hidden.
        int Count = Debug_Button_ShowList.transform.childCount;
        Debug_Button_Patterns = new _Button[Count];
        for( int ii = 0; ii < Count; ii++ )
        {
            Debug_Button_Patterns[ii] = Debug_Button_ShowList.transform.GetChild( ii ).GetComponent<_Button>();
            Debug_Button_Patterns[ii].gameObject.SetActive( false );
        }

        // At this point Distance is still 0, so the _RemoveAllArrow inside _Reset returns at once;
        // only the counters and coroutines are reset.
        _Reset();
    }

    /// <summary>
    /// Returns the spawner to stage 1 with no coroutine running, zeroed counters and all arrows
    /// pulled back. In debug mode the chosen pattern and level are kept.
    /// </summary>
    public void _Reset()
    {
        _RemoveAllArrow( false );
        // Stops every pattern and wait chain at once; clearing Coroutine afterwards lets the next
        // Update start a fresh Pattern_Free.
        StopAllCoroutines();
        Coroutine = null;
        Number_Arrow_NextStage = 0;
        _Number_Arrow_Remain = 0;
        Step_Stage = 1;

        // Pattern counters go back to 1 only outside debug mode, so a debug reset keeps the
        // pattern picked in Update_Debug_Pattern.
        if( !isDebuging )
        {
            Pattern_Number = 1;
            Pattern_Level = 1;
            Pattern_Level_Free = 1;
        }
    }

    void Start()
    {
        data = _Game_Data._Instance;
        mSkin = _Manager_1_Skin._Instance;

        // Seeds the pool with the arrows already placed under Hierarchy_Pool_Arrow; the spawners
        // add more only when none of these is free.
        Pool_Range = Hierarchy_Pool_Arrow.transform.childCount;
        for( int ii = 0; ii < Pool_Range; ii++ )
        {
            Pool_Arrow.Add( Hierarchy_Pool_Arrow.transform.GetChild( ii ).GetComponent<_Game_Arrow_1_Data>() );
        }
    }

    void Update()
    {
        // Debug input is handled first, so a pattern picked this frame has already set Coroutine
        // before the idle check runs.
        Update_Debug_Pattern();
        Update_CheckCoroutine();
    }

    /// <summary>
    /// Touching the show-list button enters debug mode, resets, and shows one button per pattern.
    /// Touching a pattern button starts that pattern at level 1 and hides the buttons again.
    /// </summary>
    void Update_Debug_Pattern()
    {
        int Count = Debug_Button_Patterns.Length;
        if( Debug_Button_ShowList._CheckTouch() )
        {
            isDebuging = true;
            _Reset();
            // Pattern 0 keeps Update_CheckCoroutine from starting Pattern_Free while the buttons
            // are shown.
            Pattern_Number = 0;
            for( int ii = 0; ii < Count; ii++ )
            {
                Debug_Button_Patterns[ii].gameObject.SetActive( true );
            }
        }
        for( int ii = 0; ii < Count; ii++ )
        {
            if( Debug_Button_Patterns[ii]._CheckTouch() )
            {
                // Button index ii maps to pattern ii + 1; a number outside 1 to 16 matches no case
                // in Pattern_Numbering, so nothing starts there.
                Pattern_Number = ii + 1;
                Pattern_Level = 1;
                Pattern_Numbering();

                for( int jj = 0; jj < Count; jj++ )
                {
                    Debug_Button_Patterns[jj].gameObject.SetActive( false );
                }
                break;
            }
        }
    }

    private void Update_CheckCoroutine()
    {
        // Starts a new free round only when no pattern or wait is running, debug mode has a
        // pattern picked, and the game is not paused.
        if( Coroutine != null) { return; }
        if( Pattern_Number == 0 && isDebuging ) { return; }
        // Distance is set lazily here rather than in Start, and before the pause check, so it is
        // ready as soon as the player data can be read.
        if( Distance == 0f ) { Distance = _Game_Data._Instance.Player.Field_Radi * 1.2f; }
        if( Time.timeScale == 0f ) { return; }

        // Zeroed so Pattern_Free's threshold counts only the arrows that this round creates.
        Number_Arrow_NextStage = 0;
        Coroutine = Pattern_Free( Pattern_Level_Free );
        StartCoroutine( Coroutine );
        Pattern_Level_Free++;
    }

    /// <summary>
    /// Fires two rounds of arrows at the player's current position, waits until three quarters of
    /// them are gone, then hands over to Pattern_Numbering. A paused game costs only a one-frame
    /// wait at the start.
    /// </summary>
    IEnumerator Pattern_Free(int Lv)
    {
        if( Time.timeScale == 0f ) { yield return null; }
        int int_Random = Random.Range( 1, 8 );
        // The random pick is overwritten with 0, so the aimed-burst branch below always runs.
        int_Random = 0;

        if ( int_Random == 0 )
        {
            // 추적형태 생생
            // Lv -> 속도와 다양성
            Transform Target = data.Player.transform;
            // Gap after each of the first four arrows: at the default Debug_Interval of 0.05,
            // level 1 gives 1.2 s, level 10 gives 0.75 s, and level 24 or higher hits the 0.05 s
            // floor.
            float DelayTime = ( 1.2f - Debug_Interval * ( Lv - 1 ) );
            if (DelayTime < 0.05f)
            {
                DelayTime = 0.05f;
            }

            for ( int ii = 0; ii < 2; ii++ )
            {
                // Draws 4 of 32 jittered ring points, so the four arrows never share a point; they
                // fly at 2, 3, 4 and 5, and the first has a zero angle offset.
                SpawnArrow_SetPosi( 32 );
                for ( int jj = 0; jj < 4; jj++ )
                {
                    CreateArrow( SpawnArrow_GetRandomPosi(), ( jj + 2 ) * 1f, Target.position, jj * Random.Range( -5f, 5f ) );

                    float time_Remain = DelayTime;
                    while ( time_Remain > 0 )
                    {
                        yield return delayTime( time_Remain, out time_Remain );
                    }
                }


                // Prepares four times as many points as Debug_Number needs, and all of them are
                // rotated by one random angle for this burst.
                SpawnArrow_SetPosi( Debug_Number * 4 );
                Quaternion zRota = Quaternion.Euler(0f, 0f, Random.Range( 0f, 360f));
                float Speed = 6f;
                for ( int jj = 0; jj < Debug_Number; jj++ )
                {
                    // Speed cycles 6, 5, 4, 3, 6 and so on; the angle offset scales with Speed −
                    // 3, so the speed-3 arrows fly straight at the player. Target.position is read
                    // on each call, so every arrow aims at where the player is right now.
                    CreateArrow( zRota * SpawnArrow_GetRandomPosi(), Speed, Target.position, ( Speed - 3f ) * Random.Range( -5f, 5f ) );
                    Speed--;
                    if ( Speed < 3f )
                    {
                        Speed = 6f;
                    }

                }
            }

            // Keeps a quarter of the round's arrows as the threshold; with the default
            // Debug_Number of 8, 2 × (4 + 8) = 24 arrows gives 6.
            Number_Arrow_NextStage = (int)(Number_Arrow_NextStage * 0.25f);
        }

        // Forces a full garbage collection once per round, between spawning and waiting.
        System.GC.Collect();
        yield return null;

        // Waits, one frame at a time, for the remaining count to fall to or below the threshold.
        while (_Number_Arrow_Remain > Number_Arrow_NextStage)
        {
            yield return null;
        }

        // Hands over to Pattern_Numbering, which stops this coroutine through Coroutine and starts
        // the next pattern.
        Pattern_Numbering();
    }

    /// <summary>
    /// Ends whatever Coroutine holds and picks the next pattern. Normal play draws one at random
    /// from the groups for the current Step_Stage. Debug mode runs Pattern_Number at Pattern_Level
    /// and moves the level, and then the pattern, on one step. The choice starts with a zeroed
    /// arrow counter.
    /// </summary>
    void Pattern_Numbering()
    {
        // Clears the running coroutine first; without this, a debug pick would leave the old
        // pattern spawning next to the new one.
        if( Coroutine != null )
        {
            StopCoroutine( Coroutine );
            Coroutine = null;
        }

        // C# iterator bodies run nothing until they are started, so building every candidate and
        // throwing all but one away spawns no arrows.
        if ( !isDebuging )
        {
            // 패턴 선별
            // Pattern 직렬화
            list_Pattern.Clear();
            // Each group adds its own number of entries, so groups with more entries are likelier.
            // In stages 1–3, groups 3, 4 and 5 add 13 + 13 + 16 = 42 entries, each with a 1 in 42
            // chance. From stage 11 on there are 8 + 8 + 1 + 4 = 21 entries, so Pattern14(5) comes
            // up 1 time in 21.
            if ( Step_Stage <= 3 )
            {
                Add_PatternList( 3 );
                Add_PatternList( 4 );
                Add_PatternList( 5 );
            }
            else if ( Step_Stage <= 6 )
            {
                Add_PatternList( 3 );
                Add_PatternList( 4 );
                Add_PatternList( 5 );
                Add_PatternList( 6 );
            }
            else if ( Step_Stage <= 10 )
            {
                Add_PatternList( 5 );
                Add_PatternList( 6 );
                Add_PatternList( 7 );
                Add_PatternList( 8 );
            }
            else
            {
                Add_PatternList( 7 );
                Add_PatternList( 8 );
                Add_PatternList( 9 );
                Add_PatternList( 10 );
            }
            // Random.Range with int bounds excludes the upper one, so any index in the list can be
            // chosen.
            int index = Random.Range( 0, list_Pattern.Count );
            Coroutine = list_Pattern[index];
            list_Pattern.Clear();
        }

        // Capped at 15, so from stage 11 on the last tier repeats for good.
        if( Step_Stage < 15 ) { Step_Stage++; }

        // Debug mode ignores the random pick and runs the selected pattern directly.
        if ( isDebuging )
        {
            switch ( Pattern_Number )
            {
                case 1: Coroutine = Pattern1( Pattern_Level ); break;
                case 2: Coroutine = Pattern2( Pattern_Level ); break;
                case 3: Coroutine = Pattern3( Pattern_Level ); break;
                case 4: Coroutine = Pattern4( Pattern_Level ); break;
                case 5: Coroutine = Pattern5( Pattern_Level ); break;
                case 6: Coroutine = Pattern6( Pattern_Level ); break;
                case 7: Coroutine = Pattern7( Pattern_Level ); break;
                case 8: Coroutine = Pattern8( Pattern_Level ); break;
                case 9: Coroutine = Pattern9( Pattern_Level ); break;
                case 10: Coroutine = Pattern10( Pattern_Level ); break;
                case 11: Coroutine = Pattern11( Pattern_Level ); break;
                case 12: Coroutine = Pattern12( Pattern_Level ); break;
                case 13: Coroutine = Pattern13( Pattern_Level ); break;
                case 14: Coroutine = Pattern14( Pattern_Level ); break;
                case 15: Coroutine = Pattern15( Pattern_Level ); break;
                case 16: Coroutine = Pattern16( Pattern_Level ); break;
            }
            // Levels run 1 to 6 before the next pattern; patterns 1 and 2 cap level 6 to 5. After
            // pattern 16 the cycle returns to pattern 1.
            Pattern_Level++;
            if ( Pattern_Level > 6 ) 
            { 
                Pattern_Level = 1;
                Pattern_Number++;
                if ( Pattern_Number > 16 )
                {
                    Pattern_Number = 1;
                }
            }
        }

        // A null Coroutine here, from an unmatched debug number, leaves the slot empty, so the
        // next Update starts Pattern_Free instead.
        if( Coroutine != null )
        {
            Number_Arrow_NextStage = 0;
            StartCoroutine( Coroutine );
        }
    }

    /// <summary>
    /// Ends every PatternN. It first scales the arrow count to a threshold fraction, then either
    /// waits a fixed time or waits until that many arrows remain. Clearing Coroutine at the end is
    /// what lets Update start the next free round.
    /// </summary>
    IEnumerator WaitArrowRemain(int Lv, int PatternIndex)
    {
        if( Time.timeScale == 0f ) { yield return null; }

        // Example: pattern 1 at level 3 creates 96 arrows, and 96 × 0.4 = 38.4 truncates to 38.
        if ( PatternIndex == 1 )
        {
            // 남은 총알 갯수가 40%가 되면
            Number_Arrow_NextStage = (int)(Number_Arrow_NextStage * 0.4f);
        }
        else if ( PatternIndex == 5 )
        {
            // 남은 총알 갯수가 75%가 되면
            Number_Arrow_NextStage = (int)( Number_Arrow_NextStage * 0.75f );
        }
        else if( PatternIndex == 7 )
        {
            // 남은 총알 갯수가 50%가 되면
            Number_Arrow_NextStage = (int)( Number_Arrow_NextStage * 0.5f );
        }
        else if ( PatternIndex == 8 )
        {
            // 남은 총알 갯수가 50%가 되면
            Number_Arrow_NextStage = (int)( Number_Arrow_NextStage * 0.5f );
        }
        else if ( PatternIndex == 12 )
        {
            // 남은 총알 갯수가 75%가 되면
            Number_Arrow_NextStage = (int)( Number_Arrow_NextStage * 0.75f );
        }
        else
        {
            // 남은 총알 갯수가 25%가 되면
            Number_Arrow_NextStage = (int)( Number_Arrow_NextStage * 0.25f );
        }

        // Patterns 2, 4, 9, 10, 11, 13 and 16 go on after a fixed time whatever the arrow count,
        // so for them the threshold set above is not read. All other patterns fall through to the
        // count-based wait.
        if( PatternIndex == 2 )
        {
            // 1.5초간 대기
            float time_Remain = 1.5f;
            while ( time_Remain > 0f )
            {
                yield return delayTime( time_Remain, out time_Remain );
            }
        }
        else if( PatternIndex == 4 )
        {
            // 1초간 대기
            float time_Remain = 1f;
            while ( time_Remain > 0f )
            {
                yield return delayTime( time_Remain, out time_Remain );
            }
        }
        else if ( PatternIndex == 9 )
        {
            // 1초간 대기
            float time_Remain = 1f;
            while ( time_Remain > 0f )
            {
                yield return delayTime( time_Remain, out time_Remain );
            }
        }
        else if ( PatternIndex == 10 )
        {
            // 1초간 대기
            float time_Remain = 1f;
            while ( time_Remain > 0f )
            {
                yield return delayTime( time_Remain, out time_Remain );
            }
        }
        else if ( PatternIndex == 11 )
        {
            // 1.5초간 대기
            float time_Remain = 1.5f;
            while ( time_Remain > 0f )
            {
                yield return delayTime( time_Remain, out time_Remain );
            }
        }
        else if ( PatternIndex == 13 )
        {
            // 1.8초간 대기
            float time_Remain = 1.8f;
            while ( time_Remain > 0f )
            {
                yield return delayTime( time_Remain, out time_Remain );
            }
        }
        else if ( PatternIndex == 16 )
        {
            // 3초간 대기
            float time_Remain = 3.0f;
            while ( time_Remain > 0f )
            {
                yield return delayTime( time_Remain, out time_Remain );
            }
        }
        else
        {
            // 남은 총알 갯수가 기준 이하가 되면
            while ( Number_Arrow_NextStage < _Number_Arrow_Remain )
            {
                yield return null;
            }
        }

        // Setting the counter to 0 and the slot to null returns control to Update_CheckCoroutine.
        Number_Arrow_NextStage = 0;
        Coroutine = null;
    }

    /// <summary>
    /// Leaves debug mode before resetting, so the reset also puts the pattern counters back to 1.
    /// </summary>
    private void OnDisable()
    {
        isDebuging = false;
        _Reset();
    }

    /// <summary>
    /// Rotating ring sweep: 32 steps round the ring, each firing Lv arrows spaced 360/Lv degrees
    /// apart at speed 5 toward the origin. A random start slot and direction are chosen per run.
    /// </summary>
    IEnumerator Pattern1(int Lv)
    {
        if( Lv > 5 ) { Lv = 5; }

        // 날라오는 회전방향 + 시작지점
        int index_Start = Random.Range( 0, 32 );
        int turn = -1;
        if ( Random.Range( 0, 2 ) == 1 ) { turn = 1; }

        // Lv - 조금씩 활성화되는 구간의 마지막의 갯수

        // Lv 1 -> 0.05
        // Lv 5 -> 0.3
        float Interval = 0.05f + 0.25f * ( ( Lv - 1f ) / 4f );
        // Level 1 steps every 0.05 s. At level 5 the gap starts at 0.3 s and shrinks with each
        // step, down to 0.3 − 0.1 = 0.2 s on step 31.
        for ( int count = 0; count < 32; count++ )
        {
            if( count != 0 )
            {
                float time_Remain = Interval - 0.1f * ((count - 1f)/30f) * (Lv - 1f) / 4f;
                while ( time_Remain > 0 )
                {
                    yield return delayTime( time_Remain, out time_Remain );
                }
            }
            for ( int count2 = 1; count2 <= Lv; count2++ )
            {
                // The base angle moves 11.25° (one of 32 slots) per step in the direction of turn,
                // and each copy adds (count2 − 1) × 360/Lv.
                CreateArrow( Quaternion.Euler( 0f, 0f, ( count2 - 1 ) * ( 360f / Lv ) + ( index_Start + turn * count ) * -(360f / 32f) ) * Vector3.up * Distance, 5f, Vector3.zero, 0f );
            }
        }

        // Chains into the wait for this pattern index, which also takes over the Coroutine slot.
        Coroutine = WaitArrowRemain( Lv, 1 ); 
        StartCoroutine( Coroutine );
    }
    /// <summary>
    /// Four widening rings aimed at the origin: 4, 4, 8 and 16 arrows, each ring offset by half of
    /// the previous spacing (45°, 22.5°, 11.25°). Speeds alternate between Velo1 and Velo2.
    /// </summary>
    IEnumerator Pattern2(int Lv)
    {
        if ( Lv > 5 ) { Lv = 5; }

        float zRota_Start = 0f;
        if ( Lv != 1 ) { zRota_Start = Random.Range(0f, 360f); }


        // Level 1 gives 4.5 for both speeds; level 5 gives 3 and 6, so the rings of 4 and 16
        // arrows are faster than the first ring of 4 and the ring of 8.
        float Velo1 = 4.5f - 1.5f * (( Lv - 1 ) / 4f);
        float Velo2 = 4.5f + 1.5f * (( Lv - 1 ) / 4f);
        for ( int count = 0; count < 4; count++ )
        {
            CreateArrow( Quaternion.Euler(0f, 0f, zRota_Start + count * 90 ) * Vector3.up * Distance, Velo1, Vector3.zero, 0f );
        }

        float Interval = 0.8f;
        float time_Remain = Interval;
        while ( time_Remain > 0 )
        {
            yield return delayTime( time_Remain, out time_Remain );
        }

        for ( int count = 0; count < 4; count++ )
        {
            CreateArrow( Quaternion.Euler( 0f, 0f, 45f + zRota_Start + count * 90 ) * Vector3.up * Distance, Velo2, Vector3.zero, 0f );
        }

        // Each gap shrinks by 0.2 × (Lv − 1)/4: level 5 waits 0.8, then 0.6, then 0.4 s between
        // the rings.
        Interval -= 0.2f * ( ( Lv - 1 ) / 4f );
        time_Remain = Interval;
        while ( time_Remain > 0 )
        {
            yield return delayTime( time_Remain, out time_Remain );
        }

        for ( int count = 0; count < 8; count++ )
        {
            CreateArrow( Quaternion.Euler( 0f, 0f, 22.5f + zRota_Start + count * 45 ) * Vector3.up * Distance, Velo1, Vector3.zero, 0f );
        }

        Interval -= 0.2f * ( ( Lv - 1 ) / 4f );
        time_Remain = Interval;
        while ( time_Remain > 0 )
        {
            yield return delayTime( time_Remain, out time_Remain );
        }

        for ( int count = 0; count < 16; count++ )
        {
            CreateArrow( Quaternion.Euler( 0f, 0f, 11.25f + zRota_Start + count * 22.5f ) * Vector3.up * Distance, Velo2, Vector3.zero, 0f );
        }

        Coroutine = WaitArrowRemain( Lv, 2 );
        StartCoroutine( Coroutine );
    }
    /// <summary>
    /// Seven volleys of 8 arrows from fixed ring points, each aimed at a point that slides along
    /// one diameter from one side to the other. Every arrow is timed to reach its point in
    /// moveTime.
    /// </summary>
    IEnumerator Pattern3(int Lv)
    {
        float zRota_Target = Random.Range( 0, 360f );

        // Lv 1 -> 2.5초
        // Lv 5 -> 1.5초
        float moveTime = 2.5f - 1.0f * ( ( Lv - 1f )/ 4f );

        // 퍼져나가는 총알 갯수
        int ArrowNumber = 8;
        float dAngle = 360f / ArrowNumber;

        // 퍼져나가는 형태 (기준점에서 dAngle / 2f 만큼 돌아가서 출발
        float zRota_Start = zRota_Target + dAngle / 2f;

        for ( int count = -3; count <= 3; count++ )
        {
            if ( count != -3 )
            {
                // Lv 1 -> 0.6 초
                // Lv 5 -> 0.2 초
                float time_Remain = 0.6f - 0.4f * ( Lv - 1f) / 4f;
                while ( time_Remain > 0f )
                {
                    yield return delayTime( time_Remain, out time_Remain );
                }
            }

            // 기준점
            Vector3 Target = Quaternion.Euler( 0f, 0f, zRota_Target ) * Vector3.up * Distance * (count/3f) * ( 0.2f + 0.2f * ( Lv - 1f ) / 4f );
            // The point's offset is count/3 of up to 0.2 × Distance at level 1 and 0.4 × Distance
            // at level 5. The ring points start half a spacing (22.5°) away from the diameter.
            for (int ii = 0; ii < ArrowNumber; ii++)
            {
                Vector3 Posi = Quaternion.Euler( 0f, 0f, zRota_Start + ii * dAngle ) * Vector3.up * Distance;
                // Speed is distance over moveTime, so all eight arrows of a volley reach the point
                // at once.
                float Speed = ( Posi - Target ).magnitude / moveTime;
                CreateArrow( Posi, Speed, Target, 0f );
            }
        }

        Coroutine = WaitArrowRemain( Lv, 3 );
        StartCoroutine( Coroutine );
    }
    /// <summary>
    /// Three fans, 2.0 s apart at level 1 and 1.5 s at level 5, each from a random ring point
    /// toward where the player stood at that moment. Speed falls as the angle away from the centre
    /// line grows.
    /// </summary>
    IEnumerator Pattern4(int Lv)
    {
        for ( int count = 0; count < 3; count++ )
        {
            if ( count != 0 )
            {
                // Lv 1 -> 2.0초
                // Lv 5 -> 1.5초
                float time_Remain = 2.0f - 0.5f * (Lv - 1f) / 4f;
                while ( time_Remain > 0 )
                {
                    yield return delayTime( time_Remain, out time_Remain );
                }
            }

            // 기준점
            Vector3 Target = data.Player.transform.position;
            // 출발지
            Vector3 Posi = Quaternion.Euler( 0f, 0f, Random.Range( 0f, 360f ) ) * Vector3.up * Distance;


            // dVelo
            // Lv 1 -> 2.0
            // Lv 5 -> 0.0
            float dVelo = 0.5f * ( 5 - Lv );

            // Lv 1 -> 18.0
            // Lv 5 -> 15.0
            float dAngle = 90f / (Lv + 4);
            // 90/(Lv + 4) gives 18° at level 1, 15° at level 2 and about 12.86° at level 3; from
            // level 4 on it is fixed at 15°.
            if (Lv >= 4) { dAngle = 15f; }
            // Arrows per fan: 5 at level 1, 7 at 2, 9 at 3, 17 at 4 and 24 at 5. The slowest arrow
            // in the fan flies at 1 from level 3 on, because dVelo falls as the base speeds drop.
            CreateArrow( Posi, 6f - dVelo , Target, 0f );
            CreateArrow( Posi, 5f - dVelo , Target, dAngle );
            CreateArrow( Posi, 5f - dVelo, Target, -dAngle );
            CreateArrow( Posi, 4f - dVelo, Target, dAngle * 2f );
            CreateArrow( Posi, 4f - dVelo, Target, -dAngle * 2f );
            if ( Lv >= 2 )
            {
                CreateArrow( Posi, 3f - dVelo, Target, dAngle * 3f );
                CreateArrow( Posi, 3f - dVelo, Target, -dAngle * 3f );
                if ( Lv >= 3 )
                {
                    CreateArrow( Posi, 2f - dVelo, Target, dAngle * 4f );
                    CreateArrow( Posi, 2f - dVelo, Target, -dAngle * 4f );

                    if ( Lv >= 4 )
                    {
                        CreateArrow( Posi, 4.5f - dVelo, Target, dAngle * 0.5f );
                        CreateArrow( Posi, 4.5f - dVelo, Target, -dAngle * 0.5f );
                        CreateArrow( Posi, 3.5f - dVelo, Target, dAngle * 1.5f );
                        CreateArrow( Posi, 3.5f - dVelo, Target, -dAngle * 1.5f );
                        CreateArrow( Posi, 2.5f - dVelo, Target, dAngle * 2.5f );
                        CreateArrow( Posi, 2.5f - dVelo, Target, -dAngle * 2.5f );
                        CreateArrow( Posi, 1.5f - dVelo, Target, dAngle * 3.5f );
                        CreateArrow( Posi, 1.5f - dVelo, Target, -dAngle * 3.5f );

                        if ( Lv >= 5 )
                        {
                            CreateArrow( Posi, 4f - dVelo, Target, 0f );
                            CreateArrow( Posi, 3f - dVelo, Target, dAngle );
                            CreateArrow( Posi, 3f - dVelo, Target, -dAngle );
                            CreateArrow( Posi, 2f - dVelo, Target, dAngle * 2f );
                            CreateArrow( Posi, 2f - dVelo, Target, -dAngle * 2f );
                            CreateArrow( Posi, 1f - dVelo, Target, dAngle * 3f );
                            CreateArrow( Posi, 1f - dVelo, Target, -dAngle * 3f );
                        }
                    }
                }
            }
        }

        Coroutine = WaitArrowRemain( Lv, 4 );
        StartCoroutine( Coroutine );
    }
    /// <summary>
    /// Four swept fans, 0.5 s apart, each from a random ring point toward the player's position at
    /// that time. Within a fan, arrows leave every 0.05 s and sweep from +Angle_Ori to −Angle_Ori,
    /// mirrored by turn.
    /// </summary>
    IEnumerator Pattern5(int Lv)
    {
        for ( int count = 0; count < 4; count++ )
        {
            if ( count != 0 )
            {
                float time_Remain = 0.5f;
                while ( time_Remain > 0 )
                {
                    yield return delayTime( time_Remain, out time_Remain );
                }
            }

            // 출발지
            Vector3 Posi = Quaternion.Euler( 0f, 0f, Random.Range( 0f, 360f ) ) * Vector3.up * Distance;
            // 기준점
            Vector3 Target = data.Player.transform.position;


            // Level 1 gives 4 arrows per fan; at level 5 the count grows from 4 + 4 = 8 in the
            // first fan to 4 + 7 = 11 in the fourth. It never drops below 4, so Number − 1 below
            // is never zero.
            int Number = 4 + (int)( ( 4 + count ) * ( Lv - 1 ) / 4f );
            float Angle_Ori = 30f + 30f * ( Lv - 1) / 4f;
            float dAngle = Angle_Ori * 2f / ( Number - 1 );
            float turn = -1f;
            if( Random.Range( 0, 2 ) == 1 ) { turn = 1f; }
            for ( int ii = 0; ii < Number; ii++ )
            {
                if ( ii != 0 )
                {
                    float time_Remain = 0.05f;
                    while ( time_Remain > 0 )
                    {
                        yield return delayTime( time_Remain, out time_Remain );
                    }
                }
                // Level 1 flies at 3.5 throughout. At level 5 speed rises from 1.5 in the first
                // fan to 3.5 in the fourth.
                CreateArrow( Posi, 3.5f - 0.5f * (Lv - 1f) + 2f * (count/3f) * (Lv - 1) / 4f, Target, turn *( Angle_Ori - dAngle * ii ) );
            }
        }

        Coroutine = WaitArrowRemain( Lv, 5 );
        StartCoroutine( Coroutine );
    }
    /// <summary>
    /// Four arcs of ring arrows, each timed to reach the player's current position together in
    /// moveTime; later arcs come sooner and fly faster at higher levels.
    /// </summary>
    IEnumerator Pattern6(int Lv)
    {
        float moveTime = 1.5f;
        float Interval = moveTime * ( 1.5f - 0.2f * ( Lv - 1 ) / 4f);



        for ( int count = 0; count < 4; count++ )
        {
            if ( count != 0 )
            {
                // Lv 1 -> 2.25초
                float time_Remain = Interval;
                while ( time_Remain > 0 )
                {
                    yield return delayTime( time_Remain, out time_Remain );
                }

                // At level 5 moveTime goes 1.5, about 1.37, 1.23, 1.1; the following gap is
                // moveTime × 1.3 (× 1.5 at level 1).
                moveTime -= 0.13333334f * ( Lv - 1 ) / 4f;
                Interval = moveTime * ( 1.5f - 0.2f * ( Lv - 1 ) / 4f );
            }

            int index_Start = Random.Range( 0, 32 );
            // 기준점
            Vector3 Target = data.Player.transform.position;
            // 17 arrows 11.25° apart span 180° at level 1; level 5 fires 25, spanning 270°.
            for ( int ii = 0; ii < 17 + 2 * ( Lv - 1 ); ii++ )
            {
                // 출발지 Vector
                Vector3 Posi = Quaternion.Euler( 0f, 0f, ( ii + index_Start ) * 11.25f ) * Vector3.up * Distance;
                // 출발지 Vector - 기준점 Vector = 거리 표시 Vector
                // 거리 표시 Vector.magnitude = 출발지 Vector 와 기준점 Vector 의 이격거리
                // 이격거리 / 이동시간 == 초당 이동거리
                float Speed = ( Posi - Target ).magnitude / moveTime;

                // 화살발사 ( 출발지, 속도, 기준점, 회전각 )
                CreateArrow( Posi, Speed, Target, 0f );
            }
        }

        Coroutine = WaitArrowRemain( Lv, 6 );
        StartCoroutine( Coroutine );
    }
    /// <summary>
    /// Two sweeps (three from level 3) of arrows placed one after another round the ring in a
    /// random direction. Each sweep aims at the player's position at its start, and each arrow
    /// reaches it in moveTime.
    /// </summary>
    IEnumerator Pattern7(int Lv)
    {
        int Count = 2;
        if ( Lv >= 3 ) { Count = 3; }

        for ( int count = 0; count < Count; count++ )
        {
            if ( count != 0 )
            {
                float time_Remain = 1.5f - 0.3f * (count - 1);
                while ( time_Remain > 0 )
                {
                    yield return delayTime( time_Remain, out time_Remain );
                }
            }

            int index_Start = Random.Range( 0, 16 );
            Vector3 Target = data.Player.transform.position;
            float turn = -1f;
            if ( Random.Range( 0, 2 ) == 1 ) { turn = 1f; }
            float moveTime = 1.5f - count * 0.25f;
            // The per-arrow gap is 0.1 s in the first sweep and shrinks in later ones; level 5
            // reaches 0.1 − 0.07 = 0.03 s in the third.
            float Interval = 0.1f - 0.07f * ( count / 2f ) * Lv / 5f;
            // Step and count are paired so every sweep covers 1.5 turns: 24 × 22.5°, 33 × about
            // 16.36° and 42 × about 12.86°.
            float dAngle = 360f / ( 16f + count * 6f );
            for ( int ii = 0; ii < 24 + count * 9; ii++ )
            {
                if ( ii != 0 )
                {
                    float time_Remain = Interval;
                    while ( time_Remain > 0 )
                    {
                        yield return delayTime( time_Remain, out time_Remain );
                    }
                }

                // 출발지 Vector
                // turn * ( index + index_Start ) * dAngle = Vector3.up 을 회전 시킬 각도
                Vector3 Posi = Quaternion.Euler( 0f, 0f, turn * ( ii + index_Start ) * dAngle ) * Vector3.up * Distance;
                // 출발지 Vector - 기준점 Vector = 거리 표시 Vector
                // 거리 표시 Vector.magnitude = 출발지 Vector 와 기준점 Vector 의 이격거리
                // 이격거리 / 이동시간 == 초당 이동거리
                float Speed = ( Posi - Target ).magnitude / moveTime;

                // 화살발사 ( 출발지, 속도, 기준점, 회전각 )
                CreateArrow( Posi, Speed, Target, 0f );
            }
        }

        Coroutine = WaitArrowRemain( Lv, 7 );
        StartCoroutine( Coroutine );
    }
    /// <summary>
    /// Opens Lv + 1 sources one by one. After each new source, five shots 0.3 s apart fire one
    /// speed-4 arrow from every source opened so far, each at the target saved with its source.
    /// </summary>
    IEnumerator Pattern8(int Lv)
    {
        List<Vector3> ListPosi = new List<Vector3>();
        List<Vector3> ListTarget = new List<Vector3>();

        for ( int count = 0; count < 1 + Lv; count++ )
        {
            ListTarget.Add( data.Player.transform.position );
            ListPosi.Add( Quaternion.Euler( 0f, 0f, Random.Range( 0f, 360f ) ) * Vector3.up * Distance );
            // Sources opened later fire fewer times, so the total is 5 × (Lv + 1)(Lv + 2)/2: 15
            // arrows at level 1 and 105 at level 5.
            int indexRange = ListPosi.Count;

            for ( int ii = 0; ii < 5; ii++ )
            {
                float time_Remain = 0.3f;
                while ( time_Remain > 0 )
                {
                    yield return delayTime( time_Remain, out time_Remain );
                }

                for ( int jj = 0; jj < indexRange; jj++ )
                {
                    CreateArrow( ListPosi[jj], 4f, ListTarget[jj], 0f );
                }
            }
        }

        Coroutine = WaitArrowRemain( Lv, 8 );
        StartCoroutine( Coroutine );
    }
    /// <summary>
    /// Lv + 1 fans of 9 speed-3 arrows aimed 18° apart (±72°) around the origin. The whole run
    /// spreads over 0.75 s at level 1 and 2/6 ≈ 0.33 s at level 5.
    /// </summary>
    IEnumerator Pattern9(int Lv)
    {
        float Interval = ( 1.5f + 0.5f * ( Lv - 1) / 4f ) / ( Lv + 1 );
        float zRota = Random.Range( 0f, 360f );
        for ( int count = 0; count < Lv + 1; count++ )
        {
            if ( count != 0 )
            {
                float time_Remain = Interval;
                while ( time_Remain > 0 )
                {
                    yield return delayTime( time_Remain, out time_Remain );
                }
            }

            // Each fan jumps 90–270° round the ring from the last, so two fans never come from the
            // same side; the angle is wrapped back into 0–360.
            zRota += Random.Range( 90f, 270f );
            if ( zRota >= 360f ) { zRota -= 360f; }
            Vector3 Posi = Quaternion.Euler( 0f, 0f, zRota ) * Vector3.up * Distance;
            for ( int ii = -4; ii <= 4; ii++ )
            {
                CreateArrow( Posi, 3f, Vector3.zero, 18f * ii );
            }
        }

        Coroutine = WaitArrowRemain( Lv, 9 );
        StartCoroutine( Coroutine );
    }
    /// <summary>
    /// Four arcs of adjacent ring slots, 11.25° apart, at speed 3.5 toward the origin, each
    /// starting from a random slot.
    /// </summary>
    IEnumerator Pattern10(int Lv)
    {
        float Interval = 2f;

        for ( int count = 0; count < 4; count++ )
        {
            if ( count != 0 )
            {
                float time_Remain = Interval - 1f * ( ( count - 1f ) / 2f ) * (Lv - 1) / 4f ;
                while ( time_Remain > 0 )
                {
                    yield return delayTime( time_Remain, out time_Remain );
                }
            }

            int index_Start = Random.Range( 0, 32 );
            // Arc sizes grow with level and wave: level 1 starts at 11 arrows and level 5 ends at
            // 25. Level 5 waits 2.0, 1.5 and 1.0 s between waves.
            for ( int ii = 0; ii < 9 + 2 * ( Lv + count ); ii++ )
            {
                CreateArrow( Quaternion.Euler( 0f, 0f, ( index_Start + ii ) * -11.25f ) * Vector3.up * Distance, 3.5f, Vector3.zero, 0f );
            }
        }

        Coroutine = WaitArrowRemain( Lv, 10 );
        StartCoroutine( Coroutine );
    }
    /// <summary>
    /// Fires 30 + 3 × Lv arrows in one frame at 12° steps, so 30 fill a full turn and the extra
    /// ones overlap the start. Speed falls with each step.
    /// </summary>
    IEnumerator Pattern11(int Lv)
    {
        float turn = -1f;
        if ( Random.Range( 0, 2 ) == 1 ) { turn = 1f; }
        int ArrowNumber = 30 + Lv * 3;
        float zRota_Start = Random.Range(0f, 360f);

        for ( int ii = 0; ii < ArrowNumber; ii++ )
        {
            // Speed drops smoothly from 6 for the first arrow to 6/4 = 1.5 for the last, so
            // arrivals follow the angle order.
            CreateArrow( Quaternion.Euler( 0f, 0f, zRota_Start + turn * ii * 12f ) * Vector3.up * Distance, 6f / ( 1f + 3f * ( (float)ii / ( ArrowNumber - 1 ) ) ), Vector3.zero, 0f );
        }
        // Yields once so the chained wait starts a frame after the burst.
        yield return null;


        Coroutine = WaitArrowRemain( Lv, 11 );
        StartCoroutine( Coroutine );
    }

    /// <summary>
    /// The reverse of Pattern11: 11 − Lv arrows, 0.05 s apart, each copied Lv + 1 times evenly
    /// round the ring, speeding up from 1.5 to 6.
    /// </summary>
    IEnumerator Pattern12(int Lv)
    {
        float turn = -1f;
        if ( Random.Range( 0, 2 ) == 1 ) { turn = 1f; }
        int ArrowNumber = ( 11 - Lv );
        int Divid = Lv + 1;
        int index_Start = Random.Range( 0, ArrowNumber );


        for ( int ii = 0; ii < ArrowNumber; ii++ )
        {
            if ( ii != 0 )
            {
                float time_Remain = 0.05f;
                while ( time_Remain > 0 )
                {
                    yield return delayTime( time_Remain, out time_Remain );
                }
            }

            // 360 / ( ArrowNumber + 1 ) == 360 / ArrowNumber + 각 총알사이의 여백
            float Rota = ( index_Start + turn * ii ) * ( 360f / ( ( ArrowNumber + 1 ) * Divid ) );
            // Speed runs 6/4 = 1.5 for the first arrow up to 6/1 = 6 for the last, so later arrows
            // catch up with earlier ones.
            float Velo = 6f / ( 4f - 3f * ( (float)ii / ( ArrowNumber - 1 ) ) );
            for ( int jj = 0; jj < Divid; jj++ )
            {
                CreateArrow( Quaternion.Euler( 0f, 0f, jj * 360f / Divid + Rota ) * Vector3.up * Distance, Velo, Vector3.zero, 0f );
            }
        }

        Coroutine = WaitArrowRemain( Lv, 12 );
        StartCoroutine( Coroutine );
    }

    /// <summary>
    /// Lays out 6 + 2Lv ring points, 18° apart, each with a five-arrow fan, all held at rest. After
    /// at least half a second they are released together toward the origin at speed 3.
    /// </summary>
    IEnumerator Pattern13(int Lv)
    {

        int Number_Arrow = ( 6 + Lv * 2 ) * 5;
        // The arrows are prepared over several frames: level 1 has 40 arrows and yields after
        // every 40/30 + 2 = 3. Deltas are summed into timer to count the time used.
        int Number_Counting = Number_Arrow / 30 + 2;
        _Game_Arrow_1_Data[] Arrows = new _Game_Arrow_1_Data[Number_Arrow];
        int index_Ready = 0;
        float timer = 0f;

        int count_Start = Random.Range( 0, 20 );
        for ( int ii = 0; ii <= 5 + Lv * 2; ii++ )
        {
            Vector3 Posi = Quaternion.Euler( 0f, 0f, ( count_Start + ii ) * 18f ) * Vector3.up * Distance;

            for ( int jj = -2; jj <= 2; jj++ )
            {
                Arrows[index_Ready] = CreateArrow_Ready( Posi, 3f, Vector3.zero, ( 30f - 10f * (Lv - 1f) / 4f ) * jj );
                index_Ready++;
                // The fan spread is 30° per step at level 1 and 20° at level 5.
                if ( index_Ready % Number_Counting == 0 )
                {
                    yield return null;
                    timer += Time.deltaTime;
                }
            }
        }

        // The loop below waits only 0.5 − timer, so when preparing took half a second or more it
        // does not run.
        if ( 1f - timer > 0f )
        {
            float time_Remain = 0.5f - timer;
            while ( time_Remain > 0 )
            {
                yield return delayTime( time_Remain, out time_Remain );
            }
        }
        // All held arrows start in the same frame.
        for ( int ii = 0; ii < Number_Arrow; ii++ ) { Arrows[ii]._IsStart(); }

        Coroutine = WaitArrowRemain( Lv, 13 );
        StartCoroutine( Coroutine );
    }

    /// <summary>
    /// Walks round the ring in 11.25° steps, turning back after a random 1–9 steps, and lays
    /// three-arrow fans at each step. It then launches the fans in order, faster and faster.
    /// </summary>
    IEnumerator Pattern14(int Lv)
    {
        int index_Max = 32;
        float Number_Circle = 0.5f + 0.2f * Lv;

        // Level 1: int(32 × 0.7) = 22 steps, 66 arrows. Level 5: int(32 × 1.5) = 48 steps, 144
        // arrows.
        int Number_Total = ( (int)( index_Max * Number_Circle ) ) * 3;
        int Number_Counting = Number_Total / 30 + 2;
        _Game_Arrow_1_Data[] Arrows = new _Game_Arrow_1_Data[Number_Total];
        int index_Ready = 0;
        float timer = 0f;

        int turn = 1 - 2 * Random.Range( 0, 2 );
        int index_turn = Random.Range( 1, 10 );
        float zRota = Random.Range( 0f, 360f );
        float dzRota = 360f / index_Max;
        float Speed = 0f;
        float dAngle = 0f;
        int index_Range = Number_Total / 3;
        for ( int ii = 0; ii < index_Range; ii++ )
        {
            // index_turn counts steps left before the direction flips; a new run of 1–9 steps
            // starts each time it reaches 0.
            if ( index_turn == 0 )
            {
                turn *= -1;
                index_turn = Random.Range( 1, 10 );
            }
            index_turn--;

            zRota += turn * dzRota;
            Vector3 Posi = Quaternion.Euler( 0f, 0f, zRota ) * Vector3.up * Distance;
            // Across the walk, speed rises from 4 to 8 and the fan half-angle narrows from 45° to
            // 20° at level 5; level 1 stays at 4 and 45°.
            Speed = 4f + 4f * ( ( Lv - 1 ) / 4f ) * ( (float)ii / index_Range );
            dAngle = 45f - 25f * ( (float)ii / index_Range ) * ( Lv - 1 ) / 4f;

            for ( int jj = -1; jj <= 1; jj++ )
            {
                Arrows[index_Ready] = CreateArrow_Ready( Posi, Speed, Vector3.zero, dAngle * jj );
                index_Ready++;
                if ( index_Ready % Number_Counting == 0 )
                {
                    yield return null;
                    timer += Time.deltaTime;
                }
            }
        }

        if ( 0.5f - timer > 0f )
        {
            float time_Remain = 0.5f - timer;
            while ( time_Remain > 0 )
            {
                yield return delayTime( time_Remain, out time_Remain );
            }
        }

        // The launch gap drops before every triple: level 5 goes from just under 0.2 s to 0.05 s
        // after the last of 48 triples, while level 1 stays at 0.2 s.
        float Interval = 0.2f;
        for ( int ii = 0; ii < Number_Total; ii++ )
        {
            if ( ii % 3 == 0 )
            {
                Interval -= 0.15f * (1f/index_Range) * (Lv-1)/4f;
                float time_Remain = Interval;
                while ( time_Remain > 0 )
                {
                    yield return delayTime( time_Remain, out time_Remain );
                }
            }
            Arrows[ii]._IsStart();
        }

        Coroutine = WaitArrowRemain( Lv, 14 );
        StartCoroutine( Coroutine );
    }

    /// <summary>
    /// Three sources 120° apart, each with 9 sub-fans of 5 arrows (135 in all), prepared over
    /// frames and held at rest. They launch five at a time every 0.03 s, with a longer pause before
    /// each new source.
    /// </summary>
    IEnumerator Pattern15(int Lv)
    {
        int Number_Total = 135; // 45 * 3
        int Number_Counting = Number_Total / 30 + 2;
        _Game_Arrow_1_Data[] Arrows = new _Game_Arrow_1_Data[Number_Total];
        int index_Ready = 0;
        float timer = 0f;
        float zRota = Random.Range( 0f, 360f );
        for ( int count = 0; count < 3; count++ )
        {
            Vector3 Posi = Quaternion.Euler( 0f, 0f, zRota - count * 120f ) * Vector3.up * Distance;
            for ( int ii = -4; ii <= 4; ii++ )
            {
                // With ii from −4 to 4, level 1 speeds go from about 2.27 to 4.4; level 5 triples
                // the added part, so the fastest reaches 2 + 7.2 = 9.2.
                float Speed = 2f + 8f * (( ii + 5 ) / 10f) * ( 1f + 2f * ( Lv - 1 ) / 4f ) / 3f;
                float dAngle = ( 4f + count * 4.5f ) * ii;

                for ( int jj = -2; jj <= 2; jj++ )
                {
                    Arrows[index_Ready] = CreateArrow_Ready( Posi, Speed, Vector3.zero, 30f * ( jj ) + dAngle );
                    index_Ready++;
                    if ( index_Ready % Number_Counting == 0 )
                    {
                        yield return null;
                        timer += Time.deltaTime;
                    }
                }
            }
        }

        if ( 0.5f - timer > 0f )
        {
            float time_Remain = 0.5f - timer;
            while ( time_Remain > 0 )
            {
                yield return delayTime( time_Remain, out time_Remain );
            }
        }
        float Interval = 3f - 1.5f * (Lv - 1) / 4f;
        for ( int jj = 0; jj < Number_Total; jj++ )
        {
            float time_Remain = 0f;
            // Index 0 takes the 0.03 s branch; indices 45 and 90 start a new source and wait
            // Interval, 3 s at level 1 and 1.5 s at level 5.
            if ( jj != 0 && jj % 45 == 0 )
            {
                time_Remain = Interval;
            }
            else if ( jj % 5 == 0 )
            {
                time_Remain = 0.03f;
            }

            while ( time_Remain > 0 )
            {
                yield return delayTime( time_Remain, out time_Remain );
            }

            Arrows[jj]._IsStart();
        }


        Coroutine = WaitArrowRemain( Lv, 15 );
        StartCoroutine( Coroutine );
    }
    /// <summary>
    /// Four volleys of 24 ring arrows, 15° apart, all aimed at a random point that lies further
    /// from the origin with each volley. The volleys come 3 s apart at level 1 and 2 s apart at
    /// level 5.
    /// </summary>
    IEnumerator Pattern16(int Lv)
    {
        for ( int count = 0; count < 4; count++ )
        {
            if ( count != 0 )
            {
                // Lv 1 -> 3.0초
                // Lv 5 -> 2.0초
                float time_Remain = 3f - 1f * ( Lv - 1f ) / 4f;
                while ( time_Remain > 0 )
                {
                    yield return delayTime( time_Remain, out time_Remain );
                }
            }

            // Volley count aims at a point between count and count + 1 units from the origin in a
            // random direction.
            Vector3 Target = Quaternion.Euler( 0f, 0f, Random.Range( 0f, 360f ) ) * Vector3.up * Random.Range( count, count + 1f );
            float dAngle = 30f - 20f * ( Lv - 1f ) / 4f;

            // Each arrow's speed is its distance to the point over 2 s at level 1 (1 s at level
            // 5). The angle offset goes from 30° down to 10°.
            for ( int ii = 0; ii < 24; ii++ )
            {
                // 출발지 Vector
                Vector3 Posi = Quaternion.Euler( 0f, 0f, ii * 15f ) * Vector3.up * Distance;
                // 출발지 Vector - 기준점 Vector = 거리 표시 Vector
                // 거리 표시 Vector.magnitude = 출발지 Vector 와 기준점 Vector 의 이격거리
                // 이격거리 / 이동시간 == 초당 이동거리
                float Speed = ( Posi - Target ).magnitude / (2f - 1f * ( Lv - 1 ) / 4f);

                // 화살발사 ( 출발지, 속도, 기준점, 회전각 )
                CreateArrow( Posi, Speed, Target, dAngle );
            }
        }

        Coroutine = WaitArrowRemain( Lv, 16 );
        StartCoroutine( Coroutine );
    }

    /// <summary>
    /// Counts the arrow and launches it straight away, reusing the next free pool slot after
    /// index_Last or adding a new one when none is free.
    /// </summary>
    void CreateArrow(Vector3 Posi, float Velocity, Vector3 Target, float dAngle)
    {
        Number_Arrow_NextStage++;
        _Number_Arrow_Remain++;

        // Checks Pool_Range − 1 slots, wrapping past the end and skipping index_Last itself.
        // Example: with 5 slots and index_Last 3 it tries 4, 0, 1, 2. A reused arrow is given a
        // null skin; only newly made arrows get one from mSkin.
        for(int ii = 1; ii < Pool_Range; ii++)
        {
            int index = index_Last + ii;
            if(index >= Pool_Range) { index -= Pool_Range; }
            if ( Pool_Arrow[index].isOut )
            {
                index_Last = index;
                Pool_Arrow[index].TRF.position = Posi;
                Pool_Arrow[index].TRF.rotation = Quaternion.identity;
                Pool_Arrow[index].InitSetting(null, Velocity, Target, dAngle);
                Pool_Arrow[index]._IsStart();
                return;
            }
        }

        // With no free slot, a prefab copy is created with no parent, added to the pool, and the
        // pool range grows.
        _Game_Arrow_1_Data ar = Instantiate( Prefab_Arrow, Posi, Quaternion.identity ).GetComponent<_Game_Arrow_1_Data>();
        Pool_Arrow.Add( ar );
        Pool_Range++;
        ar.InitSetting(mSkin.GetSkin_Arrow(), Velocity, Target, dAngle );
        ar._IsStart();
    }

    /// <summary>
    /// Same pool search as CreateArrow, but the arrow is sent out and then marked as taken without
    /// being started, and it is returned so the caller can call _IsStart later.
    /// </summary>
    _Game_Arrow_1_Data CreateArrow_Ready(Vector3 Posi, float Velocity, Vector3 Target, float dAngle)
    {
        Number_Arrow_NextStage++;
        _Number_Arrow_Remain++;

        for ( int ii = 1; ii < Pool_Range; ii++ )
        {
            int index = index_Last + ii;
            if ( index >= Pool_Range ) { index -= Pool_Range; }
            if ( Pool_Arrow[index].isOut )
            {
                index_Last = index;
                Pool_Arrow[index].TRF.position = Posi;
                Pool_Arrow[index].TRF.rotation = Quaternion.identity;
                Pool_Arrow[index].InitSetting(null, Velocity, Target, dAngle);
                // _IsOut parks the arrow, and clearing isOut right after keeps other spawn calls
                // from taking this slot while it waits.
                Pool_Arrow[index]._IsOut();
                Pool_Arrow[index].isOut = false;
                return Pool_Arrow[index];
            }
        }

        _Game_Arrow_1_Data ar = Instantiate( Prefab_Arrow, Posi, Quaternion.identity ).GetComponent<_Game_Arrow_1_Data>();
        Pool_Arrow.Add( ar );
        Pool_Range++;
        ar.InitSetting(mSkin.GetSkin_Arrow(), Velocity, Target, dAngle );
        ar._IsOut();
        ar.isOut = false;
        return ar;
    }

    /// <summary>
    /// Fills listPosi with Number points on a ring 1.2 player-field radii around the origin, each
    /// nudged by up to a quarter spacing. Example: 32 points are 11.25° apart, with up to ±2.8125°
    /// jitter.
    /// </summary>
    void SpawnArrow_SetPosi(int Number)
    {
        listPosi.Clear();
        float dAngle = 360f / Number;
        Vector3 Target = Vector3.zero;
        float Radius = _Game_Data._Instance.Player.Field_Radi * 1.2f;
        for( int ii = 0; ii < Number; ii++ )
        {
            Vector3 Posi = Target + Quaternion.Euler( 0f, 0f, ii * dAngle + Random.Range( -dAngle, dAngle ) / 4f ) * Vector3.up * Radius;
            listPosi.Add( Posi );
        }
    }

    /// <summary>
    /// Takes a random point and removes it, so no point repeats until the list is refilled; callers
    /// take fewer points than were prepared.
    /// </summary>
    Vector3 SpawnArrow_GetRandomPosi()
    {
        int index = Random.Range( 0, listPosi.Count );
        Vector3 posi = listPosi[index];
        listPosi.RemoveAt( index );
        return posi;
    }

    /// <summary>
    /// Sends pool arrows out and parks them at y = 12; with isContinue set, inactive objects are
    /// skipped. The arrow counters are not changed here.
    /// </summary>
    public void _RemoveAllArrow(bool isContinue)
    {
        // Does nothing until Update has set Distance, which covers the _Reset call made from
        // Awake.
        if ( Distance == 0f ) { return; }
        for(int ii= Pool_Arrow.Count, jj = 0; jj < ii; jj++)
        {
            if ( isContinue && !Pool_Arrow[jj].gameObject.activeSelf ) { continue; }
            Pool_Arrow[jj]._IsOut();
            Pool_Arrow[jj].transform.position = Vector3.up * 12f;
        }
    }

    public Text Debug_Text_Interval;
    public Text Debug_Text_Number;

    /// <summary>
    /// Each debug button re-initialises the game data, changes one Pattern_Free setting, resets the
    /// spawner and shows the new value.
    /// </summary>
    public void _Debug_Button_Interval_Up()
    {
        _Game_Data._Instance.InitSetting();
        Debug_Interval += 0.01f;
        _Reset();
        Debug_Text_Interval.text = Debug_Interval.ToString("N2"); 
    }
    public void _Debug_Button_Interval_Down()
    {
        _Game_Data._Instance.InitSetting();
        Debug_Interval -= 0.01f;
        // A floor of 0.01 keeps a positive step, so Pattern_Free's delay still falls with level.
        if ( Debug_Interval < 0.01f ) { Debug_Interval = 0.01f; }
        _Reset();
        Debug_Text_Interval.text = Debug_Interval.ToString( "N2" );
    }
    public void _Debug_Button_Number_Up()
    {
        _Game_Data._Instance.InitSetting();
        Debug_Number++;
        _Reset();
        Debug_Text_Number.text = Debug_Number.ToString(); 
    }
    public void _Debug_Button_Number_Down()
    {
        _Game_Data._Instance.InitSetting();
        Debug_Number--;
        if ( Debug_Number < 1 ) { Debug_Number = 1; }
        _Reset();
        Debug_Text_Number.text =  Debug_Number.ToString(); 
    }

    /// <summary>
    /// Adds the pattern/level iterators for one difficulty group to list_Pattern.
    /// Pattern_Numbering's tiers call groups 3 to 10, and each call makes new, unstarted iterators.
    /// </summary>
    private void Add_PatternList(int Lv)
    {
        switch(Lv)
        {
            case 1:
                list_Pattern.Add( Pattern4( 1 ) );
            break;
            case 2:
                list_Pattern.Add( Pattern4( 2 ) );
                list_Pattern.Add( Pattern8( 1 ) );
                list_Pattern.Add( Pattern8( 2 ) );
            break;
            case 3:
                list_Pattern.Add( Pattern1( 1 ) );
                list_Pattern.Add( Pattern3( 1 ) );
                list_Pattern.Add( Pattern5( 1 ) );
                list_Pattern.Add( Pattern5( 2 ) );
                list_Pattern.Add( Pattern6( 1 ) );
                list_Pattern.Add( Pattern6( 2 ) );
                list_Pattern.Add( Pattern8( 3 ) );
                list_Pattern.Add( Pattern8( 4 ) );
                list_Pattern.Add( Pattern9( 1 ) );
                list_Pattern.Add( Pattern10( 1 ) );
                list_Pattern.Add( Pattern10( 2 ) );
                list_Pattern.Add( Pattern11( 1 ) );
                list_Pattern.Add( Pattern16( 1 ) );
            break;
            case 4:
                list_Pattern.Add( Pattern3( 2 ) );
                list_Pattern.Add( Pattern4( 3 ) );
                list_Pattern.Add( Pattern5( 3 ) );
                list_Pattern.Add( Pattern6( 3 ) );
                list_Pattern.Add( Pattern7( 1 ) );
                list_Pattern.Add( Pattern9( 2 ) );
                list_Pattern.Add( Pattern10( 3 ) );
                list_Pattern.Add( Pattern11( 2 ) );
                list_Pattern.Add( Pattern11( 3 ) );
                list_Pattern.Add( Pattern13( 1 ) );
                list_Pattern.Add( Pattern14( 1 ) );
                list_Pattern.Add( Pattern15( 1 ) );
                list_Pattern.Add( Pattern16( 2 ) );
            break;
            case 5:
                list_Pattern.Add( Pattern1( 2 ) );
                list_Pattern.Add( Pattern1( 3 ) );
                list_Pattern.Add( Pattern1( 4 ) );
                list_Pattern.Add( Pattern3( 3 ) );
                list_Pattern.Add( Pattern4( 4 ) );
                list_Pattern.Add( Pattern5( 4 ) );
                list_Pattern.Add( Pattern6( 4 ) );
                list_Pattern.Add( Pattern7( 2 ) );
                list_Pattern.Add( Pattern9( 3 ) );
                list_Pattern.Add( Pattern11( 4 ) );
                list_Pattern.Add( Pattern11( 5 ) );
                list_Pattern.Add( Pattern12( 1 ) );
                list_Pattern.Add( Pattern13( 2 ) );
                list_Pattern.Add( Pattern14( 2 ) );
                list_Pattern.Add( Pattern15( 2 ) );
                list_Pattern.Add( Pattern16( 3 ) );
            break;
            case 6:
                list_Pattern.Add( Pattern1( 5 ) );
                list_Pattern.Add( Pattern3( 4 ) );
                list_Pattern.Add( Pattern3( 5 ) );
                list_Pattern.Add( Pattern7( 3 ) );
                list_Pattern.Add( Pattern7( 4 ) );
                list_Pattern.Add( Pattern9( 4 ) );
                list_Pattern.Add( Pattern10( 4 ) );
                list_Pattern.Add( Pattern12( 2 ) );
                list_Pattern.Add( Pattern12( 3 ) );
                list_Pattern.Add( Pattern13( 3 ) );
                list_Pattern.Add( Pattern14( 3 ) );
                list_Pattern.Add( Pattern15( 3 ) );
                list_Pattern.Add( Pattern16( 4 ) );
            break;
            case 7:
                list_Pattern.Add( Pattern4( 5 ) );
                list_Pattern.Add( Pattern5( 5 ) );
                list_Pattern.Add( Pattern7( 5 ) );
                list_Pattern.Add( Pattern8( 5 ) );
                list_Pattern.Add( Pattern9( 5 ) );
                list_Pattern.Add( Pattern12( 4 ) );
                list_Pattern.Add( Pattern13( 4 ) );
                list_Pattern.Add( Pattern14( 4 ) );
            break;
            case 8:
                list_Pattern.Add( Pattern2( 1 ) );
                list_Pattern.Add( Pattern2( 2 ) );
                list_Pattern.Add( Pattern6( 5 ) );
                list_Pattern.Add( Pattern10( 5 ) );
                list_Pattern.Add( Pattern12( 5 ) );
                list_Pattern.Add( Pattern13( 5 ) );
                list_Pattern.Add( Pattern15( 4 ) );
                list_Pattern.Add( Pattern16( 5 ) );
            break;
            case 9:
                list_Pattern.Add( Pattern14( 5 ) );
            break;
            case 10:
                list_Pattern.Add( Pattern2( 3 ) );
                list_Pattern.Add( Pattern2( 4 ) );
                list_Pattern.Add( Pattern2( 5 ) );
                list_Pattern.Add( Pattern15( 5 ) );
            break;
        }
    }

    /// <summary>
    /// Waits the given time by yielding the cached waits from largest to smallest; any leftover
    /// under 0.01 s is dropped.
    /// </summary>
    IEnumerator Delay(float time)
    {
        while(time >= 1f)
        {
            yield return Delay_1;
            time -= 1f;
        }
        while(time >= 0.5f)
        {
            yield return Delay_05;
            time -= 0.5f;
        }
        while(time >= 0.1f)
        {
            yield return Delay_01;
            time -= 0.1f;
        }
        while(time >= 0.05f)
        {
            yield return Delay_005;
            time -= 0.05f;
        }
        while(time >= 0.01f)
        {
            yield return Delay_001;
            time -= 0.01f;
        }
    }

    /// <summary>
    /// Returns the largest cached wait that fits time_input and reports what is left. Callers loop
    /// while the rest is above 0: 1.5 s becomes a 1 s wait, then a 0.5 s wait, then 0.
    /// </summary>
    WaitForSeconds delayTime(float time_input, out float time_output)
    {
        if ( time_input >= 1 )
        {
            time_output = time_input - 1;
            return Delay_1;
        }
        if ( time_input >= 0.5f )
        {
            time_output = time_input - .5f;
            return Delay_05;
        }
        if ( time_input >= 0.1f )
        {
            time_output = time_input - 0.1f;
            return Delay_01;
        }
        if ( time_input >= 0.05f )
        {
            time_output = time_input - .05f;
            return Delay_005;
        }
        if ( time_input >= 0.01f )
        {
            time_output = time_input - 0.01f;
            return Delay_001;
        }
        // Below 0.01 s it returns null, which waits one frame, and reports 0 so the caller's loop
        // ends.
        time_output = 0;
        return null;
    }
}
