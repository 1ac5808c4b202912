/*
 * Spawns standing people along a queue at random intervals and, on request, replaces the person at
 * the head of the queue with a seated figure in the lowest gondola. A coroutine waits 2 to 10
 * seconds and, if fewer than five people are queued, places a new person at queuePoints[0] walking
 * toward queuePoints[1]; then it schedules itself again. The persons queue is the shared state:
 * seating dequeues from it, and the people left behind are restarted one second apart.
 * setActive(false) stops all coroutines, destroys every object tagged Person and empties the
 * queue, while setActive(true) restarts spawning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QueuePeopleController : MonoBehaviour
{
	public QueuePerson[] standingPeoplePrefabs;
	public Transform[] sittingPeoplePrefabs;
	public List<Transform> gondolas;
	public Transform[] queuePoints;

	private Queue<QueuePerson> persons;

	private void Start()
	{
		persons = new Queue<QueuePerson>();
		startSpawnCoroutine ();
	}

	private void startSpawnCoroutine()
	{
		StartCoroutine(spawnWalkingPerson());
	}

	private IEnumerator spawnWalkingPerson()
	{
		yield return new WaitForSeconds(Random.Range(2.0f, 10.0f));
		if(persons.Count < 5){
			int spawnIndex = Random.Range(0, standingPeoplePrefabs.Length);
			QueuePerson p = Instantiate(standingPeoplePrefabs[spawnIndex]) as QueuePerson;
			// spawnIndex pairs the standing and sitting prefab arrays by position, so both arrays
			// need the same length and order.
			p.spawnIndex = spawnIndex;
			p.transform.position = queuePoints[0].position;
			// Called directly because startWalking needs the cached components before Unity's own
			// Start call; QueuePerson's initialized flag makes the second call do nothing.
			p.Start();
			p.startWalking(queuePoints[1].position);
			persons.Enqueue(p);
		}
		startSpawnCoroutine ();
	}

	public void putFirstPersonOfQueueInGondola()
	{
		if(persons.Count != 0){
			QueuePerson person = persons.Dequeue();
			Transform gondola = lowestGondola();
			deleteSeatedPeopleOfGondola(gondola);
			Transform seated = Instantiate(sittingPeoplePrefabs[person.spawnIndex]) as Transform;
			seated.parent = gondola;
			seated.localPosition = Vector3.zero;
			seated.localEulerAngles = new Vector3(0.0f, Random.Range(0.0f, 360.0f), 0.0f);
			seated.localScale = sittingPeoplePrefabs[person.spawnIndex].localScale;
			DestroyImmediate(person.collider);
			DestroyImmediate(person.gameObject);
			letAllPeopleWalkOneAfterAnother();
		}
	}

	private void deleteSeatedPeopleOfGondola(Transform gondola)
	{
		foreach(Transform child in gondola){
			foreach(Transform prefab in sittingPeoplePrefabs){
				// Instantiated prefabs carry Unity's "(Clone)" suffix, which is how seated figures
				// are told apart from the gondola's other children.
				if(child.name.Equals(prefab.name + "(Clone)"))
					Destroy(child.gameObject);
			}
		}
	}

	private void letAllPeopleWalkOneAfterAnother()
	{
		QueuePerson[] queued = persons.ToArray();
		for(int i = 0; i < queued.Length; i++){
			// Person i waits i seconds; for example, three queued people start after 0, 1 and 2
			// seconds.
			StartCoroutine(letPersonMoveAfterSeconds(queued[i], i * 1.0f));
		}
	}

	private IEnumerator letPersonMoveAfterSeconds(QueuePerson p, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		// The person may have been destroyed during the wait.
		if(p != null && p.gameObject != null)
			p.startWalking(queuePoints[1].position);
	}

	private Transform lowestGondola()
	{
		// Picks the gondola with the smallest world y. On a tie the earlier list entry stays, and
		// an empty list throws.
		Transform lowest = gondolas[0];
		gondolas.ForEach(t => {
			if(t.position.y < lowest.position.y)
				lowest = t;
		});
		return lowest;
	}

	public void setActive(bool active)
	{
		if(active){
			startSpawnCoroutine ();
		}else{
			StopAllCoroutines();
			GameObject[] people = GameObject.FindGameObjectsWithTag("Person");
			foreach(GameObject person in people){
				Destroy(person);
			}
			persons.Clear();
		}
	}
}
