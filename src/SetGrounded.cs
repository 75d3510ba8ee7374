/*
 * Tells the player's RigidbodyFPS it is grounded while a collider stays inside this trigger, and
 * ungrounded when one leaves.
 */
using System;
using UnityEngine;

[Serializable]
public class SetGrounded : MonoBehaviour
{
  public GameObject player;
  private RigidbodyFPS playerScript;

  public virtual void Start()
  {
    this.playerScript = (RigidbodyFPS) this.player.GetComponent(typeof (RigidbodyFPS));
  }

  public virtual void OnTriggerExit()
  {
    this.playerScript.setGrounded(false);
  }

  public virtual void OnTriggerStay()
  {
    this.playerScript.setGrounded(true);
  }
}
