/*
 * Spawns a timed pickup. After four idle seconds, a spare player-skin sprite slides in from
 * outside the field edge and drops a weighted gold, silver or bronze star. The star drifts and
 * spins toward a random point inside the field, then the sprite slides back out and is destroyed.
 * Update starts SpawnItem only when Other, _Star and both coroutine handles are null, and
 * SpawnItem starts MoveItem midway. _Reset stops all of it, hides the stars and zeroes
 * _Number_getStar, which the game-over popup reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _Game_Manager_3_Item : _Singleton<_Game_Manager_3_Item>
{
	_Game_Data data;
	GameObject Other;

	public GameObject _Star;
	public GameObject _1_Star_Gold;
	public GameObject _2_Star_Slivor;
	public GameObject _3_Star_Bronze;
	public int _Persent_int_1_Gold;
	public int _Persent_int_2_Silvor;
	public int _Persent_int_3_Bronze;
	[HideInInspector]
	public int _Number_getStar;

	float timer;
	Quaternion RandomDirection;
	IEnumerator Coroutine_SpawnItem;
	IEnumerator Coroutine_MoveItem;

	void OnDisalbe()
	{
		_Reset();
	}

	public void _Reset()
	{
		_Star = null;
		_1_Star_Gold.SetActive(false);
		_2_Star_Slivor.SetActive(false);
		_3_Star_Bronze.SetActive(false);

		StopAllCoroutines();
		Coroutine_SpawnItem = null;
		Coroutine_MoveItem = null;

		if (Other != null)
			Destroy(Other);

		_Number_getStar = 0;
	}

	// Use this for initialization
	void Start()
	{
		data = _Game_Data._Instance;

		_1_Star_Gold.SetActive(false);
		_2_Star_Slivor.SetActive(false);
		_3_Star_Bronze.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{
		// Any live pickup or running coroutine holds the idle timer at zero, so the four seconds
		// restart only once all is gone; _Star stays set after MoveItem ends, and in this class
		// only _Reset clears it.
		if (Other != null)
		{
			timer = 0;
			return;
		}
		if (_Star != null)
		{
			timer = 0;
			return;
		}
		if (Coroutine_MoveItem != null)
		{
			timer = 0;
			return;
		}
		if (Coroutine_SpawnItem != null)
		{
			timer = 0;
			return;
		}

		timer += Time.deltaTime;

		if (timer < 4)
			return;

		timer = 0;
		Coroutine_SpawnItem = SpawnItem();
		StartCoroutine(Coroutine_SpawnItem);
	}

	IEnumerator SpawnItem()
	{
		_Manager_1_Skin mSkin = _Manager_1_Skin._Instance;
		Other = Instantiate(mSkin.Prefab_SpriteRenderer);

		Other.transform.localScale = _Game_Data._Instance.Player.Scale_Ori * 1.1f;
		SpriteRenderer otherSR = Other.GetComponent<SpriteRenderer>();

		// Integer Random.Range excludes the maximum and indices start at 2; a clash with the
		// player's skin steps to the next index, wrapping to 2, e.g. length 6 and skin 5 gives 6,
		// then 2.
		int index_Other = UnityEngine.Random.Range(2, mSkin.Skin_Player.Length);
		if(index_Other == _Data._Instance.SkinIndex_Player)
		{
			index_Other++;
			if (index_Other >= mSkin.Skin_Player.Length)
				index_Other = 2;
		}

		otherSR.sprite = mSkin.Skin_Player[index_Other].Prefab_Sprite_Idle;
		otherSR.sortingOrder = 0;
		otherSR.maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;

		RandomDirection = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0.0f, 360.0f));
		// Rotating -up by the random angle puts the sprite on a circle of radius Field_Radi + 1.5;
		// moving along +up then heads toward the centre.
		Vector3 Posi = RandomDirection * -(Vector3.up) * (_Game_Data._Instance.Player.Field_Radi + 1.5f);

		Other.transform.localRotation = RandomDirection;
		Other.transform.position = Posi;

		float MoveDistance = 1.2f;
		// 1.2 units over 1.5 seconds at 0.8 per second ends about 0.3 outside the edge, where the
		// next position is snapped exactly.
		float MoveSpeed = MoveDistance / 1.5f;
		while (MoveDistance > 0)
		{
			yield return null;

			Other.transform.position += RandomDirection * Vector3.up * MoveSpeed * Time.deltaTime;
			MoveDistance -= MoveSpeed * Time.deltaTime;
		}

		Other.transform.position = RandomDirection * -(Vector3.up) * (_Game_Data._Instance.Player.Field_Radi + 0.3f);

		Coroutine_MoveItem = MoveItem();
		StartCoroutine(Coroutine_MoveItem);

		yield return new WaitForSeconds(1f);

		MoveDistance = 1.2f;
		while (MoveDistance > 0)
		{
			yield return null;

			Other.transform.position -= RandomDirection * Vector3.up * MoveSpeed * Time.deltaTime;
			MoveDistance -= MoveSpeed * Time.deltaTime;
		}

		Destroy(Other);
		Coroutine_SpawnItem = null;
	}

	IEnumerator MoveItem()//Random Item
	{
		// With weights 10, 30 and 60 the roll is 0 to 99: below 10 gives gold, 10 to 39 silver,
		// the rest bronze.
		int RandomInt = UnityEngine.Random.Range(0, _Persent_int_1_Gold + _Persent_int_2_Silvor + _Persent_int_3_Bronze);

		if (RandomInt < _Persent_int_1_Gold)
			_Star = _1_Star_Gold;
		else if (RandomInt < _Persent_int_1_Gold + _Persent_int_2_Silvor)
			_Star = _2_Star_Slivor;
		else
			_Star = _3_Star_Bronze;

		_Star.transform.position = Other.transform.position;
		_Star.SetActive(true);

		float MoveSpeed = 5;

		Vector3 Direc_ItemMove;
		// The target lies within Field_Radi of the origin; subtracting the star's position gives
		// the travel vector, covered at 5 units per second.
		Direc_ItemMove = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0.0f, 360.0f)) * Vector3.up
			* UnityEngine.Random.Range(0.0f, _Game_Data._Instance.Player.Field_Radi) - _Star.transform.position;

		float MoveDistance = Direc_ItemMove.magnitude;
		Direc_ItemMove = Direc_ItemMove.normalized;

		while (MoveDistance > 0)
		{
			yield return null;

			if (_Star == null)//Got by Player
			{
				Coroutine_MoveItem = null;
				yield break;
			}

			_Star.transform.position += Direc_ItemMove * MoveSpeed * Time.deltaTime;
			MoveDistance -= MoveSpeed * Time.deltaTime;

			float zRota = _Star.transform.localEulerAngles.z;
			zRota += 540f * Time.deltaTime;
			_Star.transform.rotation = Quaternion.Euler(0, 0, zRota);
		}

		Coroutine_MoveItem = null;
	}
}
