/*
 * Turns this GameObject's name into a next-waypoint index at start, and passes that index to any
 * collider tagged bot that enters this trigger.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour {
		public int nextWay;
		public string name;

		void Start ()
		{
				int length = gameObject.name.Length;

				if (length == 2)
				{
						name = gameObject.name[1].ToString ();
				}

				if (length == 3)
				{
						name = gameObject.name[1].ToString () + gameObject.name[2].ToString ();
				}

				if (length == 4)
				{
						name = gameObject.name[1].ToString () + gameObject.name[2].ToString () + gameObject.name[3].ToString ();
				}

				// The first character of the name is dropped, so a name like "w45" gives 45 and a
				// nextWay of 46.
				nextWay = int.Parse (name) + 1;

				if (nextWay == 129) 
				{
						nextWay = 0;
				}

				if (nextWay > 150) 
				{
						// For example, 160 becomes 161 and then 159.
						nextWay -= 2;

						if (nextWay == 199) 
						{
								nextWay = 328;
						}
				}
		}

		void OnTriggerEnter(Collider coll)
		{
				if (coll.gameObject.tag == "bot") 
				{
						coll.GetComponent<Bot> ().SetPoint (nextWay);
						Debug.Log ("BOT ENTER");

				}
		}
}
