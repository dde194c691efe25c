/*
 * Keeps one respawn point and one death trigger active at a time, chosen by a shared index into
 * the two parallel arrays. On request it moves the marble back to the current respawn point.
 */
using UnityEngine;

public class MarbleCheckPoints : MonoBehaviour
{
    public int currentCheckPoint;
    public Transform[] checkPoints;
    public MarbleDeathTrigger[] deathTriggers;

    public MarbleController marble;

    void Start()
    {
        LoadCheckPoint(0);
        LoadMarbleOnLastCheckpoint();
    }

    public void LoadCheckPoint(int checkpoint)
    {
        //Load respawn
        for (int i = 0; i < checkPoints.Length; i++)
        {
            // Only index checkpoint stays active; an index past the end of an array leaves all of
            // that array's entries off.
            if (i == checkpoint)
                checkPoints[i].gameObject.SetActive(true);
            else
                checkPoints[i].gameObject.SetActive(false);
        }

        //Load deathtrigger
        for (int i = 0; i < deathTriggers.Length; i++)
        {
            if (i == checkpoint)
                deathTriggers[i].gameObject.SetActive(true);
            else
                deathTriggers[i].gameObject.SetActive(false);
        }
    }

    public void LoadMarbleOnLastCheckpoint()
    {
        marble.rB.transform.position = checkPoints[currentCheckPoint].position;
        marble.ResetVelocity();
    }
}
