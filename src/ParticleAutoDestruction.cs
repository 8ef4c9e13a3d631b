using UnityEngine;

public class ParticleAutoDestruction : MonoBehaviour {
	private ParticleSystem[] particleSystems;
	// Use this for initialization
	void Start () {
		particleSystems = this.GetComponentsInChildren<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		// The object is destroyed on the first frame in which every child system reports stopped.
		// With no systems found, it is destroyed on the first Update.
		bool bDestroy = true;
		foreach (var item in particleSystems) {
			if(!item.isStopped){
				bDestroy = false;
			}
		}
		if(bDestroy){
			Destroy(this.gameObject);
		}
	}
}
