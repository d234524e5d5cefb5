using UnityEngine;

public class Balance : MonoBehaviour {
	public float angle = 90f; // размах колебаний
	public float speed = 1.5f; // скорость
	
	private Quaternion qStart;
	private Quaternion qEnd;
	private Transform thisTransform;
	
	void Start () {
		// считаем кватернион в начальной точке     
		qStart = Quaternion.AngleAxis (angle, Vector3.forward);  
		// считаем кватернион в конечной точке   
		qEnd = Quaternion.AngleAxis (-angle, Vector3.forward);  
		thisTransform = gameObject.transform;
	}
	
	void Update () {    
		// координата на прямой                                             
		float fraction = (Mathf.Sin (Time.timeSinceLevelLoad * speed) + 1) / 2;
		// Lerp rather than a direct angle keeps the rotation between +angle and -angle around the
		// z axis.
		thisTransform.localRotation = Quaternion.Lerp (qStart, qEnd, fraction);
	}
}
