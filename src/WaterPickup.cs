/*
 * Removes itself after 15 seconds. On contact with the Player-tagged root, it ends the vehicle's
 * burn and disappears.
 */
using UnityEngine;

public class WaterPickup : MonoBehaviour
{
    void Start()
    {
		Destroy(this.gameObject, 15);
    }

	void OnTriggerEnter(Collider other)
	{
		if(other.transform.root.tag == "Player")
		{
			if(VehicleController.Instance != null)
			{
				VehicleController.Instance.StopBurn();
			}
			Destroy(this.gameObject);
		}
	}
}
