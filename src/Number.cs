using UnityEngine;

public class Number : MonoBehaviour {
	public int InputNumber;
	public bool WithInputNumber;
	public bool DirectionLeft;
	private int bufLvl;
	private int order;
	private Sprite[] sprites;

	public void CreateNumbers(int number)
	{
		order = transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder;
		// Negative values show as 0; this also keeps Log10 defined.
		if(number < 0) number = 0;
		ClearNumber ();
		// For 0 Log10 gives negative infinity, so zero takes its own branch.
		int numberLength = (int)Mathf.Log10(number);
		bufLvl = number;
		// The numbers sheet must hold the digit sprites in order 0 to 9, indexed by bufLvl%10.
		sprites = Resources.LoadAll<Sprite>("numbers");
		if(number == 0) 
		{
			CreateNumber(0);
		}
		else if(!DirectionLeft)
		{
			// Digits are emitted least-significant first; for 345 the 5 goes at slot 3, the 4 at
			// 2, the 3 at 1.
			for(int i = numberLength + 1; i > 0; i--)
			{
				CreateNumber(i);
			}
		}
		else
		{
			for(int i = 0; i <= numberLength; i++)
			{
				CreateNumber(i);
			}
		}
	}

	private void ClearNumber()
	{
		// Destroy is deferred to frame end, so childCount stays stable during this loop.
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

	private void CreateNumber(float width)
	{
		int buf = 1;
		Vector3 buf2 = Vector3.right;
		if (DirectionLeft)
		{
			buf = 0;
			buf2 = Vector3.left;
		}
		GameObject BufObj = new GameObject();
		BufObj.transform.parent = transform;
		BufObj.AddComponent<SpriteRenderer>();
		BufObj.GetComponent<SpriteRenderer>().sprite = sprites[bufLvl%10];
		BufObj.GetComponent<SpriteRenderer>().sortingOrder = order;
		// Spacing is 0.12 per slot; left-aligned numbers start at slot 0 instead of 1.
		BufObj.transform.localPosition = buf2 * 0.12f * (width - buf);
		if (width == 0) BufObj.transform.localPosition = Vector3.zero;
		BufObj.transform.localScale = Vector3.one;
		BufObj.transform.localRotation = Quaternion.identity;
		bufLvl = (int)bufLvl/10;
	}
}
