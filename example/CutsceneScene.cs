// Scene 1, the cutscene: a shot filmed in the game's world (GameScene) without its menu and tutorial.
// A director's clip switches the cutscene cameras by id, sets the time scale and makes the runner
// start, jump, slide and turn; the track after the start is laid by hand. When the shot is over, the next
// scene (Game) follows.
using UnityEngine;
using UnityEngine.UI;
using Make = Example.Build;

namespace Example
{
    public static class CutsceneScene
    {
        public static void Build()
        {
            // Starts before the game's MenuUILoader, which would add the menu.
            Make.Object("MenuLoaderKiller", null, typeof(MenuLoaderKiller));
            Make.Object("SceneLoadManager", null, typeof(SceneLoadManager), typeof(KeepAlive));
            // In scaled time: the slow motion makes the 16 s shot 14.6 s long.
            Make.Object("SceneLoadAtStart", null, typeof(SceneLoadAtStart)).GetComponent<SceneLoadAtStart>().delay = 15f;
            GameScene.Build();
            Make.Root("Track").GetComponent<PrefabPlacer>().enabled = false;
            foreach (TutorialTrigger trigger in Make.Root("StartingSetup").GetComponentsInChildren<TutorialTrigger>(true))
            {
                trigger.gameObject.SetActive(false);
            }
            GameObject runner = Make.Root("Runner");

            CutscenePrefabPlacer placer = Make.Object("CutsceneTrack", null, typeof(CutscenePrefabPlacer)).GetComponent<CutscenePrefabPlacer>();
            Transform slot = Make.Root("StartingSetup").transform.FindChild("NextSlotDummy");
            for (int i = 0; i < 3; i++)
            {
                GameObject piece = (GameObject)Object.Instantiate(GameScene.emptyHallways[0], slot.position, slot.rotation);
                foreach (Transform coinSlot in piece.GetComponentsInChildren<Transform>())
                {
                    if (coinSlot.name == "CollectibleSlot")
                    {
                        Object.Instantiate(GameScene.coin, coinSlot.position, coinSlot.rotation);
                    }
                }
                slot = piece.transform.FindChild("NextSlotDummy");
            }
            placer.nextDummy = slot.gameObject;

            GameObject magnet = Make.Object("Magnet", null, typeof(Magnet), typeof(Rigidbody), typeof(SphereCollider));
            magnet.tag = "Player";
            magnet.layer = LayerMask.NameToLayer("Magnet");
            magnet.GetComponent<SphereCollider>().radius = 5f;
            GameObject confused = Make.Object("Confused", null, typeof(Confused)).At(0f, 2.5f, 0f);
            confused.GetComponent<Confused>().parent = runner;
            Make.Object("pivot", confused.transform);

            GameObject director = Make.Object("CutsceneDirector", null, typeof(Animator), typeof(CutsceneCamerasManager), typeof(CutsceneActionsHelper));
            director.GetComponent<CutsceneCamerasManager>().cameraId = 1f;
            director.GetComponent<CutsceneActionsHelper>().timeScale = 1f;
            director.GetComponent<CutsceneActionsHelper>().cc = runner.GetComponent<CharacterController>();
            Camera(director, 1, 3f, 3f, -6f, -20f);
            Camera(director, 2, 8f, 2f, 30f, -90f);
            Camera(director, 3, 0f, 6f, 75f, 200f);
            director.transform.FindChild("CutsceneCamera3").gameObject.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = runner.transform;
            Animator animator = director.GetComponent<Animator>();
            animator.updateMode = AnimatorUpdateMode.UnscaledTime;
            AnimatorClip shot = Make.Clip("Cutscene.Shot", 16f);
            shot.curves.Add(Make.Curve("CutsceneCamerasManager.cameraId", 0f, 1f, 4f, 1f, 4.01f, 2f, 9f, 2f, 9.01f, 3f));
            shot.curves.Add(Make.Curve("CutsceneActionsHelper.timeScale", 0f, 1f, 5f, 1f, 5.5f, 0.3f, 7f, 0.3f, 7.5f, 1f));
            shot.events.Add(Make.Event(0.5f, "StartRun"));
            shot.events.Add(Make.Event(2.5f, "Jump"));
            shot.events.Add(Make.Event(5.6f, "Slide"));
            shot.events.Add(Make.Event(8f, "TurnLeft"));
            shot.events.Add(Make.Event(9f, "TurnRight"));
            // Twice, so one of them lands in the crossing's turn area (the other changes the lane).
            shot.events.Add(Make.Event(12.2f, "TurnRight"));
            shot.events.Add(Make.Event(12.7f, "TurnRight"));
            animator.runtimeAnimatorController = Make.Animations("Cutscene.Shot", shot);

            Transform canvas = Make.Canvas("CutsceneCanvas");
            Text time = Make.Label("CutsceneTime", canvas, -440f, 320f);
            time.gameObject.AddComponent<CutsceneTimeDisplayer>().time = time;
        }

        static void Camera(GameObject director, int id, float x, float y, float z, float yaw)
        {
            Make.Object("CutsceneCamera" + id, director.transform, typeof(Camera), typeof(CutsceneCamera)).At(x, y, z, yaw).GetComponent<CutsceneCamera>().id = id;
        }
    }
}
