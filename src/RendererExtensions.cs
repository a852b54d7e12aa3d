using UnityEngine;

public static class RendererExtensions {

    //checks if a renderer is within the camera's frustrum
    public static bool IsVisibleFrom(this Renderer renderer, Camera camera) {
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
        // This tests the renderer's bounding box against the frustum, so it can report visible
        // even when the object is hidden behind other geometry.
        return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
    }
}
