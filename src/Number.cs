/*
 * Draws a non-negative integer as one child sprite per digit. It clears the old digit children and
 * loads the "numbers" sprite sheet. Digits are placed 0.12 units apart, starting with the last
 * digit.
 */
using UnityEngine;

public class Number : MonoBehaviour {
	public int InputNumber;
	public bool WithInputNumber;
	public bool DirectionLeft;
	private int remainingDigits;
	private int order;
	private Sprite[] sprites;

	public void CreateNumbers(int number)
	{
		// Reads the sorting order from the first existing child, so the object needs at least one
		// child when this is called; negative numbers show as 0.
		order = transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder;
		if(number < 0) number = 0;
		ClearNumber ();
		int numberLength = (int)Mathf.Log10(number);
		remainingDigits = number;
		// The numbers sheet must hold the digit sprites in order 0 to 9, indexed by
		// remainingDigits%10.
		sprites = Resources.LoadAll<Sprite>("numbers");
		if(number == 0) 
		{
			CreateNumber(0);
		}
		else if(!DirectionLeft)
		{
			// Rightward layout for 345: slots 3, 2, 1 get the digits 5, 4, 3 at x 0.24, 0.12 and
			// 0, so the number reads left to right from the origin.
			for(int i = numberLength + 1; i > 0; i--)
			{
				CreateNumber(i);
			}
		}
		else
		{
			// Leftward layout places the last digit at the origin and each earlier digit 0.12
			// further left, so the number ends at the origin.
			for(int i = 0; i <= numberLength; i++)
			{
				CreateNumber(i);
			}
		}
	}

	private void ClearNumber()
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			Destroy(transform.GetChild(i).gameObject);
		}
	}
	
	void Start () 
	{
		if (WithInputNumber)
			CreateNumbers (InputNumber);
	}

	private void CreateNumber(float slot)
	{
		int firstSlot = 1;
		Vector3 direction = Vector3.right;
		if (DirectionLeft)
		{
			firstSlot = 0;
			direction = Vector3.left;
		}
		GameObject digit = new GameObject();
		digit.transform.parent = transform;
		digit.AddComponent<SpriteRenderer>();
		digit.GetComponent<SpriteRenderer>().sprite = sprites[remainingDigits%10];
		digit.GetComponent<SpriteRenderer>().sortingOrder = order;
		digit.transform.localPosition = direction * 0.12f * (slot - firstSlot);
		// Slot 0 would give -0.12 in the rightward layout, so it is pinned to the origin; this
		// places a lone zero there.
		if (slot == 0) digit.transform.localPosition = Vector3.zero;
		digit.transform.localScale = Vector3.one;
		digit.transform.localRotation = Quaternion.identity;
		remainingDigits = remainingDigits/10;
	}
}
