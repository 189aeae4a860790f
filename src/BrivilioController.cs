/*
 * Builds a row of grandma characters on both sides of the Robot transform and links each newcomer
 * to a neighbour's hand. The arrow keys step the Robot sideways within a bounded range, and C
 * calls AddGrandma, which picks a side by the parity of Health. Each new grandma is parented under
 * grandmaKids, given a random scale and counted in Health. FindClosestFriend then picks its
 * partner, and SetHoldingHands builds a FinalIK HoldingHands rig between the two after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RootMotion.Demos;
using RootMotion.FinalIK;

public class BrivilioController : MonoBehaviour
{
	public ArrayList HandsTargetRight = new ArrayList ();
	public ArrayList HandsTargetLeft = new ArrayList ();

	public GameObject GrandmaPrefab;
	public GameObject HandsTargetPrefab;

	[SerializeField]
	private GameObject grandmaKids;

	public ArrayList GrandmasRightHand = new ArrayList ();
	public ArrayList GrandmasLeftHand = new ArrayList ();

	public Transform Robot;
	public float MultiToMove;

	public Vector3 MoveLength = new Vector3 (1f, 0, 0);
	public int MaxMoveCountToOneSide = 3;
	public float WhereToSpawnNewGrandmas = 0.4f;
	public float Offset = 0.6f;
	[HideInInspector] public int Health = 1;

	/// <summary>
	/// Net number of Robot steps, kept within ±MaxMoveCountToOneSide; the default of 3 allows the
	/// seven positions -3 to 3.
	/// </summary>
	private int MovePosition = 0;
	private Transform grandmaKidsTransform;

	void Start()
	{
		// grandmaKidsTransform is still null during this first spawn, so FindClosestFriend only
		// considers the Robot and the first grandma holds its hand. Health goes from 1 to 2 here
		// and back to 1 on the next line, so the first C press spawns on the left.
		AddGrandmaRight ();
		Health--;
		grandmaKidsTransform = grandmaKids.GetComponent<Transform> ();
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.RightArrow))
		{
			if (MovePosition < MaxMoveCountToOneSide)
			{
				MovePosition++;
				// RightArrow subtracts MoveLength, so with the default (1,0,0) each step moves the
				// Robot toward negative x.
				Robot.position -= MoveLength;
			}
		}
		else if (Input.GetKeyDown (KeyCode.LeftArrow))
		{
			if (MovePosition > -MaxMoveCountToOneSide)
			{
				MovePosition--;
				Robot.position += MoveLength;
			}
		}
		else if (Input.GetKeyDown (KeyCode.C))
		{
			AddGrandma ();
		}
	}

	private void MoveToRight (ArrayList array, float multi = 1)
	{
		foreach (Transform a in array)
		{
			a.position -= MoveLength * multi;
		}
	}

	private void MoveToLeft (ArrayList array, float multi = 1)
	{
		foreach (Transform a in array)
		{
			a.position += MoveLength * multi;
		}
	}

	public void AddGrandma ()
	{
		// With the default values, Health is 1 after Start. The first call is odd and spawns left
		// at −0.4·1−0.6 = −1.0 from the Robot, and Health becomes 2. The next call spawns right at
		// 0.4·2+0.6·2 = 2.0, and Health becomes 3. The one after spawns left at −0.4·3−0.6 = −1.8.
		if (Health % 2 == 0) 
		{
			AddGrandmaRight ();
		} 
		else 
		{
			AddGrandmaLeft ();
		}
	}

	private void AddGrandmaLeft ()
	{
		var instatiedGrandma = Instantiate (GrandmaPrefab, Robot.position + new Vector3 (-WhereToSpawnNewGrandmas * Health - Offset, 0, 0), Quaternion.identity);
		var instatiedGrandmaT = instatiedGrandma.GetComponent<Transform> ();

		instatiedGrandmaT.SetParent (grandmaKids.GetComponent<Transform> ());

		var scaleTo = Random.Range (0.5f, 1f);
		instatiedGrandma.transform.localScale = new Vector3 (scaleTo,scaleTo,scaleTo);

		Health++;

		Transform closestFriend = FindClosestFriend (instatiedGrandmaT);
		// Here the new grandma takes the right-hand role, which is the reverse of AddGrandmaRight.
		StartCoroutine (SetHoldingHands (instatiedGrandmaT, closestFriend));
	}

	private void AddGrandmaRight ()
	{
		int offsetCount;

		// The first right-side spawn is placed one Offset out and later ones two; with the
		// defaults, Start's spawn lands 0.4·1 + 0.6·1 = 1.0 from the Robot.
		if (GrandmasRightHand.Count == 0) {
			offsetCount = 1;
		} else {
			offsetCount = 2;
		}

		var instatiedGrandma = Instantiate (GrandmaPrefab, Robot.position + new Vector3 (WhereToSpawnNewGrandmas * Health + Offset * offsetCount, 0, 0), Quaternion.identity);
		var instatiedGrandmaT = instatiedGrandma.GetComponent<Transform> ();

		instatiedGrandmaT.SetParent (grandmaKids.GetComponent<Transform>()); 
		GrandmasRightHand.Add (instatiedGrandmaT);

		var scaleTo = Random.Range (0.5f, 1f);
		instatiedGrandma.transform.localScale = new Vector3 (scaleTo,scaleTo,scaleTo);

		Health++;

		Transform closestFriend = FindClosestFriend (instatiedGrandmaT);
		StartCoroutine (SetHoldingHands (closestFriend, instatiedGrandmaT));

	}

	private IEnumerator SetHoldingHands (Transform rightHandCharacter, Transform leftHandCharacter)
	{
		// WaitForSeconds counts scaled time, so while Time.timeScale is 0 the rig is not built.
		yield return new WaitForSeconds (1f);

		GameObject holdingHands = new GameObject ("HoldingHands");

		// The rig and the right-hand target sit at the right-hand character's hand bone, and the
		// left-hand target sits at the other character's left-hand bone.
		holdingHands.transform.position = GetCharactersRightHand (rightHandCharacter).transform.position;

		holdingHands.AddComponent<HoldingHands>();

		HoldingHands hHands = holdingHands.GetComponent<HoldingHands> ();
		hHands.rightHandChar = rightHandCharacter.GetComponent<FullBodyBipedIK> ();
		hHands.leftHandChar = leftHandCharacter.GetComponent<FullBodyBipedIK> ();

		GameObject rHandTarget = new GameObject ("rHand");

		rHandTarget.transform.position = GetCharactersRightHand (rightHandCharacter).transform.position;

		GameObject lHandTarget = new GameObject ("lHand");

		lHandTarget.transform.position = new Vector3 (0, 0, 0);

		// Both targets are children of the rig object, so moving or destroying it carries them
		// along.
		rHandTarget.transform.SetParent (holdingHands.transform);
		lHandTarget.transform.SetParent (holdingHands.transform);

		lHandTarget.transform.position = GetCharactersLeftHand (leftHandCharacter).transform.position;


		hHands.rightHandTarget = rHandTarget.transform;
		hHands.leftHandTarget = lHandTarget.transform;

		hHands.crossFade = 0.4f;


	}

	private Transform GetCharactersLeftHand (Transform characterTransform)
	{
		return characterTransform.FindDeepChild ("Bip002 L Hand");
	}

	private Transform GetCharactersRightHand (Transform characterTransform)
	{
		return characterTransform.FindDeepChild ("Bip002 R Hand");
	}

	private Transform FindClosestFriend (Transform characterTransform)
	{
		// The search radius starts at 100 units. A character farther away is never chosen, and the
		// method returns null when neither a child nor the Robot is closer than that.
		float distance = 100;

		Transform closestFriend = null;
		float currentDistance;

		if (grandmaKidsTransform != null) 
		{
			foreach (Transform child in grandmaKidsTransform) 
			{
				// The character itself is already a child of grandmaKids when this runs, so it is
				// skipped.
				if (child != characterTransform) 
				{
					currentDistance = Vector3.Distance (child.position, characterTransform.position);
					if (currentDistance < distance) 
					{
						closestFriend = child;
						distance = currentDistance;

					}
				}
			}
		}

		// The Robot is checked after the children and replaces the best child only when it is
		// strictly closer.
		if (Vector3.Distance (Robot.position, characterTransform.position) < distance) 
		{
			closestFriend = Robot;
		}

		return closestFriend;
	}

}
