/*
 * Spawns the decorative objects of the current stage background and shows a water effect on the
 * penguin stage. Each frame it compares its stored stage index with _Data.SkinIndex_Stage, and on
 * a change it destroys every _Main_BackgroundObject in the scene. _3_ControlObject then spawns the
 * stage's objects whenever BackgroundObject is null, so the one tracked object per stage blocks
 * repeat spawning. Birds are never tracked and keep spawning on a timer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class _Main_Manager_6_BackgroundObject : _Singleton<_Main_Manager_6_BackgroundObject>
{
    public GameObject Prefab_0_Dock;
    public GameObject[] Prefab_1_Fish;
    public GameObject Prefab_2_Bird;
    public GameObject Prefab_3_Penguin;
    public GameObject Prefab_4_Light;


    

    public GameObject Hierarchy_SpawnPosition_Bird;
    public GameObject Hierarchy_SpawnPosition_Fish0;
    public GameObject Hierarchy_SpawnPosition_Fish1;
    public GameObject Hierarchy_Dock_Point0;
    public GameObject Hierarchy_Dock_Point1;
    public GameObject Hierarchy_Penguin_Point_Sliding;
    public GameObject Hierarchy_Penguin_Point_Diving;
    public GameObject Hierarchy_Penguin_Mask;
    public GameObject Hierarchy_Penguin_Water;
    public GameObject[] Hierarchy_SpawnPositions_Light;
    public Renderer Hierarchy_Penguin_Mask_Renderer;


    /// <summary>
    /// Starts at -1 so the first Update treats the current stage as a change, unless
    /// SkinIndex_Stage is itself -1.
    /// </summary>
    private int stageIndex = -1;
    private float SpawnBird_timer = 0;
    public float SpawnBird_TimeInterval;
    public int SpawnBird_Number;
    private GameObject BackgroundObject;







    public Renderer renderer_Penguin;

    void Start()
    {
        Hierarchy_Penguin_Mask.SetActive(false);
        Hierarchy_Penguin_Water.SetActive(false);
        Hierarchy_Penguin_Mask_Renderer = Hierarchy_Penguin_Mask.GetComponent<Renderer>();
    }

    void Update()
    {
        _1_Check_StageIndex();

        _3_ControlObject();

        _4_Penguin_Check_Effect();
    }

    /// <summary>
    /// On each change the mask is hidden and shown again only for stage 3; the water stays hidden
    /// until _4_Penguin_Check_Effect turns it on.
    /// </summary>
    private void _1_Check_StageIndex()
    {
        if (stageIndex == _Data._Instance.SkinIndex_Stage)
        {
            return;
        }
        Hierarchy_Penguin_Mask.SetActive(false);
        Hierarchy_Penguin_Water.SetActive(false);
        stageIndex = _Data._Instance.SkinIndex_Stage;
        if (stageIndex == 3)
            Hierarchy_Penguin_Mask.SetActive(true);
        _2_Clear_Stage();
    }
    public void _2_Clear_Stage()
    {
        // Destroy takes effect at the end of the frame, after which Unity's == reports the object
        // as null. If BackgroundObject is among these, _3_ControlObject spawns for the new stage
        // in a later frame.
        _Main_BackgroundObject[] BackgroundObjects = FindObjectsOfType(typeof(_Main_BackgroundObject)) as _Main_BackgroundObject[];

        for (int z = 0; z < BackgroundObjects.Length; z++)
        {
            Destroy(BackgroundObjects[z].gameObject);
        }
    }

    private void _3_ControlObject()
    {
        // A tracked object means the stage is already populated.
        if (BackgroundObject != null) return;

        if (stageIndex == 2)
        {
            SpawnBird_timer += Time.deltaTime;
            // Subtracting the interval instead of zeroing keeps the leftover time, so the average
            // spacing stays at SpawnBird_TimeInterval.
            if (SpawnBird_timer < SpawnBird_TimeInterval) return;
            SpawnBird_timer -= SpawnBird_TimeInterval;

            for (int i = 0; i < SpawnBird_Number; i++)
            {
                GameObject Clone = Instantiate(Prefab_2_Bird);
                float limit = 2;
                // Each bird lands within 2 units of the spawn point on both x and y.
                Clone.transform.position = Hierarchy_SpawnPosition_Bird.transform.position + new Vector3(UnityEngine.Random.Range(-limit, limit), UnityEngine.Random.Range(-limit, limit), 0);
            }
            return;
        }
        if (stageIndex == 1)
        {
            // Only the first fish is tracked; the second is spawned alongside it untracked.
            BackgroundObject = Instantiate(Prefab_1_Fish[0], Hierarchy_SpawnPosition_Fish0.transform.position, Quaternion.identity);
            Instantiate(Prefab_1_Fish[1], Hierarchy_SpawnPosition_Fish1.transform.position, Quaternion.identity);
            return;
        }
        if (stageIndex == 0)
        {
            BackgroundObject = Instantiate(Prefab_0_Dock);
            BackgroundObject.transform.position = Hierarchy_Dock_Point0.transform.position;
            BackgroundObject.GetComponent<_Main_bgObj_2_Dock>()._0_TwoPointSet(Hierarchy_Dock_Point0.transform.position, Hierarchy_Dock_Point1.transform.position);
            return;
        }
        if (stageIndex == 3)
        {
            BackgroundObject = Instantiate(Prefab_3_Penguin);
            BackgroundObject.transform.position = Hierarchy_Penguin_Point_Sliding.transform.position;
            BackgroundObject.GetComponent<_Main_bgObj_3_Penguin>().Posi_Sliding = Hierarchy_Penguin_Point_Sliding.transform.position;
            BackgroundObject.GetComponent<_Main_bgObj_3_Penguin>().Posi_Diving = Hierarchy_Penguin_Point_Diving.transform.position;
            // The first child's SpriteRenderer supplies the bounds used by the water check.
            renderer_Penguin = BackgroundObject.transform.GetChild(0).GetComponent<SpriteRenderer>();
            return;
        }
        if (stageIndex == 4)
        {
            int indexRange = Hierarchy_SpawnPositions_Light.Length;
            for (int i = 0; i < indexRange; i++)
            {
                GameObject Clone = Instantiate(Prefab_4_Light);
                // One light is placed at the origin of each spawn position and parented to it;
                // only the first is tracked.
                if (i == 0) BackgroundObject = Clone;
                Clone.transform.SetParent(Hierarchy_SpawnPositions_Light[i].transform);
                Clone.transform.localPosition = Vector3.zero;
            }
            return;
        }
    }

    /// <summary>
    /// Shows the water while the penguin's bounds overlap the mask and its top edge is above the
    /// mask's top, and hides it otherwise. SetActive is called only when that state changes.
    /// </summary>
    private void _4_Penguin_Check_Effect()
    {
        if (stageIndex != 3) return;
        if (BackgroundObject == null) return;
        if (renderer_Penguin == null) return;

        bool checkDraw = false;
        if (Hierarchy_Penguin_Mask_Renderer.bounds.Intersects(renderer_Penguin.bounds))
        {
            if (Hierarchy_Penguin_Mask_Renderer.bounds.max.y < renderer_Penguin.bounds.max.y)
                checkDraw = true;
            else
                checkDraw = false;
        }
        else
            checkDraw = false;

        if (Hierarchy_Penguin_Water.activeSelf != checkDraw)
            Hierarchy_Penguin_Water.SetActive(checkDraw);
    }
}
