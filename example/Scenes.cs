using UnityEngine;

/// <summary>
/// The host's scene registration. Engine scenes are not written: AppStart holds the GameSceneMachine
/// object, and MainScene_Town only the objects that the game finds by tag or name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene("AppStart", BuildAppStart);
        EngineHost.RegisterScene("MainScene_Town", BuildMainSceneTown);
    }

    static void BuildAppStart()
    {
        new GameObject("GameSceneMachine").AddComponent<GameSceneMachine>();
    }

    static void BuildMainSceneTown()
    {
        // The camera rig: CameraCtrl follows the chosen head on X and Z, the Main Camera looks down on it.
        var rig = new GameObject("CameraCtrl");
        var mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.transform.SetParent(rig.transform, false);
        mainCamera.transform.localPosition = new Vector3(0f, 25f, -18f);
        mainCamera.transform.localRotation = Quaternion.Euler(55f, 0f, 0f);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<EZCameraShake.CameraShaker>();
        rig.AddComponent<CameraCtrl>();

        var birthPoint = new GameObject("BirthPoint");
        birthPoint.tag = "BirthPoint";

        // Where the seven AI heads start a round.
        var aiPoint = new GameObject("AiPoint");
        aiPoint.tag = "AiPoint";
        var pointPath = aiPoint.AddComponent<PointPath>();
        for (int i = 0; i < 7; i++)
        {
            pointPath.PointList.Add(MakePoint("Point_" + i, aiPoint.transform, OnCircle(i, 7, 40f)));
        }

        // Each child makes two free sheep in the main menu.
        var aiHeadSheepPoint = new GameObject("AiHeadSheepPoint");
        aiHeadSheepPoint.tag = "AiHeadSheepPoint";
        for (int i = 0; i < 3; i++)
        {
            MakePoint("SheepPoint_" + i, aiHeadSheepPoint.transform, OnCircle(i, 3, 6f));
        }

        // The waypoints that the AI heads walk between.
        var aiHeadSheepPoints = new GameObject("AiHeadSheepPoints");
        for (int i = 0; i < 8; i++)
        {
            MakePoint("WayPoint_" + i, aiHeadSheepPoints.transform, OnCircle(i, 8, 25f));
        }
    }

    static Vector3 OnCircle(int index, int count, float radius)
    {
        float angle = index * Mathf.PI * 2f / count;
        return new Vector3(Mathf.Cos(angle) * radius, 0f, Mathf.Sin(angle) * radius);
    }

    static Transform MakePoint(string name, Transform parent, Vector3 position)
    {
        var point = new GameObject(name);
        point.transform.SetParent(parent, false);
        point.transform.position = position;
        return point.transform;
    }
}
