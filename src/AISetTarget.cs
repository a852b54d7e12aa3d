/*
 * Each frame this rebuilds a list of objects that carry the configured tag. For each one it
 * measures the squared distance and runs a line cast to check that nothing blocks the view. It
 * then sorts the list so visible candidates lead, nearest first within each group, and gives the
 * first entry to the AIController as its target. The target's child named TargetPoint goes to the
 * controller and, when a SpawnPoint child exists, to its SpawnPointBehaviour.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds one candidate for a single frame: FillTargetList creates it with zero distance and not
/// visible, and FindCurrentTarget fills in both.
/// </summary>
public class PossibleTargets
{
    public Transform target { get; set; }

    public float sqrDistance { get; set; }

    public bool isVisible { get; set; }

}
    /// Find nearest target comparer.
    /// http://msdn.microsoft.com/en-us/library/system.icomparer.aspx
    public class FindNearestTargetComparer : IComparer<PossibleTargets>
{
    /// <summary>
    /// Visible sorts before hidden, then by ascending squared distance. For example, a hidden
    /// target at 4 comes after a visible one at 100, and equal visibility and distance return 0.
    /// </summary>
    public int Compare(PossibleTargets x, PossibleTargets y)
    {
        if (x.isVisible && !y.isVisible)
        {
            return -1;
        }
        else if (!x.isVisible && y.isVisible)
        {
            return 1;
        }

        if (x.sqrDistance < y.sqrDistance)
            return -1;

        if (x.sqrDistance > y.sqrDistance)
            return 1;

        return 0;
    }
}

public class AISetTarget : MonoBehaviour
{
    private AIController aiController;
    public string targetTagName = "Player";
    private Transform currentTarget;
    private List<PossibleTargets> targets = new List<PossibleTargets>();
    public Transform spawnPoint;

    void Awake()
    {
        spawnPoint = transform.FindChild("SpawnPoint");
        aiController = GetComponent<AIController>();
        if (aiController == null)
        {
            Debug.LogError("AISetTarget can't find AIController.");
        }
    }

    void Update()
    {
        FillTargetList();
        FindCurrentTarget();
    }

    void FillTargetList()
    {
        // The list is cleared on every call, so objects that lost the tag or were destroyed drop
        // out of it at once.
        targets.Clear();
        GameObject[] possibleTargets = GameObject.FindGameObjectsWithTag(targetTagName);

        foreach (GameObject possibleTarget in possibleTargets)
        {
            {
                PossibleTargets target = new PossibleTargets();
                target.target = possibleTarget.transform;
                target.sqrDistance = 0f;
                target.isVisible = false;

                targets.Add(target);
            }
        }
    }

    void FindCurrentTarget()
    {


        foreach (PossibleTargets target in targets)
        {
            RaycastHit hit;
            Vector3 relativePos = gameObject.transform.position - target.target.position;
            // Squared length skips a square root but keeps the same order as true distance.
            target.sqrDistance = relativePos.sqrMagnitude;

            //you need to get the AIController Componente
            aiController = GetComponent<AIController>();
            // The target counts as visible only if the first collider on the controller's
            // visibleLayers is the target's own object, so anything in between hides it.
            if (Physics.Linecast(gameObject.transform.position, target.target.position, out hit, aiController.visibleLayers.value))
            {
                if (hit.collider.gameObject == target.target.gameObject)
                {
                    target.isVisible = true;
                    Debug.Log("true");
                }
                else
                { target.isVisible = false; }
            }
            else
            { target.isVisible = false; }
        }

        targets.Sort(new FindNearestTargetComparer());
        SetTarget();
    }

    void SetTarget()
    {

        // When no tagged objects exist, the list is empty and the controller's target becomes
        // null.
        if (targets.Count > 0 && targets[0] != null)
        { currentTarget = targets[0].target; }
        else
        {
            currentTarget = null;
        }

        aiController.target = currentTarget;
        aiController.otherTargetPoint = currentTarget != null ? currentTarget.FindChild("TargetPoint") : null;

        if (spawnPoint != null)
        {
            SpawnPointBehaviour spawnPointBehaviour = spawnPoint.gameObject.GetComponent<SpawnPointBehaviour>();
            spawnPointBehaviour.otherTargetPoint = currentTarget != null ? currentTarget.FindChild("TargetPoint") : null;
        }

    }
}
