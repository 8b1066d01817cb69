/*
 * Trigger on a traffic vehicle that pauses its parent's hoMove while the player or another traffic
 * vehicle is inside, with a horn sound. It resumes 2 s after the last one leaves.
 */
using System;
using UnityEngine;

public class TrafficController : MonoBehaviour
{

	public hoMove ho_move;
	private SoundController soundController;
	private int blockers;
	
	void Start ()
	{
		soundController = FindObjectOfType <SoundController> ();
        ho_move = this.gameObject.transform.parent.GetComponent<hoMove>();
    }
	
	void OnTriggerEnter(Collider coll)
	{
		if(coll.gameObject.tag.Equals("Player") || coll.gameObject.tag.Equals("TrafficVehicle"))
		{
			// Counts overlapping vehicles, so one leaving doesn't resume while another is still
			// inside.
			blockers++;
			soundController.TrafficSound();
			ho_move.Pause();
		}
		
	}
	
	void OnTriggerExit(Collider coll)
	{
		if(coll.gameObject.tag.Equals("Player") || coll.gameObject.tag.Equals("TrafficVehicle"))
		{
			blockers--;
			Invoke("Delay", 2f);
		}
	}
	
	void Delay()
	{
		// Checked when the delay ends, so anything entering in those 2 s keeps the vehicle paused.
		if (blockers == 0)
			ho_move.Resume();
	}
}
