/*
 * Keeps the road endless by recycling segments. Start lays out the segment types in Secuencia end
 * to end and sums their lengths. Each Update moves any segment that is more than 1000 units behind
 * the player forward by that total, which puts it after the last one.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Road : MonoBehaviour
{
	[System.NonSerialized]
	public static Road Instance;

	//Referencias a GameObjects para replicar
	public GameObject[] ObjectsTypes ;
	/// <summary>
	/// Length of each segment type, indexed by type like ObjectsTypes, not by position in the
	/// sequence.
	/// </summary>
	public int[] Medidas ;
	public int[] Secuencia;
	public GameObject MainPlayer ;


	//GameObjects activos
	protected List<GameObject> roads ;

	//Variables
	protected float totalLenght ;

	public Road ()
	{
		roads = new List<GameObject>();
	}

	public void Start ()
	{
		Instance = this;

		for (int i = 0; i < Secuencia.Length; i++){
			GameObject road = (GameObject)Instantiate(ObjectsTypes[Secuencia[i]], transform.position, transform.rotation);
			
			
			// Example: sequence {0,1,0} with lengths {100,200} places segments at 0, 100 and 300,
			// for a total of 400.
			road.transform.Translate(new Vector3(0, 0, totalLenght));
			road.transform.parent = this.gameObject.transform;
			
			//Agrego el GameObject a la cola
			roads.Add(road);
			
			//Actualizo Variables
			totalLenght = totalLenght + Medidas[Secuencia[i]];
		}
	}

	public void Reset ()
	{
		foreach (GameObject road in roads){
			
			// Pulls each segment back by whole loop lengths until its z is below the total: with a
			// total of 400, z 950 becomes 150.
			while (road.transform.position.z >= totalLenght) {
				road.transform.position = new Vector3(road.transform.position.x, road.transform.position.y, road.transform.position.z - totalLenght);
			}

		}
	}

	public void Update ()
	{
		//Muevo Todos los GameObjects
		foreach (GameObject road in roads)
		{
			if (road.transform.position.z < (MainPlayer.transform.position.z - 1000)){
				// Translate moves the segment along its own forward axis by the full loop length.
				road.transform.Translate(new Vector3(0, 0, totalLenght));
			}
		}
	}
}
