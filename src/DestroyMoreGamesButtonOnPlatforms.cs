/*
 * Removes a more-games button on the listed runtime platforms and moves sibling objects to fixed
 * local x positions.
 */
using UnityEngine;

public class DestroyMoreGamesButtonOnPlatforms : MonoBehaviour
{
    public RuntimePlatform[] platforms;
    public GameObject[] neighbours;
    public float[] neighbourLocalXPositionsToSetOnDestroy;

    void Awake()
    {
        // With no platforms configured, only this component is removed and the button stays.
        if (platforms == null || platforms.Length == 0)
        {
            Destroy(this);
            return;
        }
        foreach (RuntimePlatform platform in platforms)
        {
            if (platform == Application.platform)
            {
                DestroyAndRepositionNeighbours();
            }
        }
    }

    private void DestroyAndRepositionNeighbours()
    {
        // Destroy takes effect at the end of the frame, so the repositioning below still runs.
        Destroy(gameObject);
        // neighbours and the x array are parallel, and they must be non-empty and equal in length;
        // otherwise nothing moves.
        if (neighbours == null || neighbours.Length == 0 || neighbourLocalXPositionsToSetOnDestroy == null || neighbourLocalXPositionsToSetOnDestroy.Length == 0 || neighbours.Length != neighbourLocalXPositionsToSetOnDestroy.Length)
        {
            Debug.LogWarning("Unable to reposition More Games Button's neighbours of type Game Object because the neighbours haven't been set correctly!");
            return;
        }
        for (int i = 0; i < neighbours.Length; i++)
        {
            Vector3 localPosition = neighbours[i].transform.localPosition;
            // Example: an x array of [-50, 50] puts neighbour 0 at x -50 and neighbour 1 at x 50,
            // keeping their y and z.
            localPosition.x = neighbourLocalXPositionsToSetOnDestroy[i];
            neighbours[i].transform.localPosition = localPosition;
        }
    }
}
