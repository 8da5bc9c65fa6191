/*
 * Registers its JoinManager as the shared template, unless one is already set.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    public JoinManager JoinManager;

	void Start ()
	{
	    if(JoinManager.ManagerTemplate == null)
	        JoinManager.ManagerTemplate = this.JoinManager;
	}

	void Update ()
	{
	}
}
