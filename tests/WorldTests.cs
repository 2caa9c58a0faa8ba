/*
 * Xunit tests that drive the game through the inherited Game helpers. Ride starts a run, Do sends
 * scripted commands such as hit, wait, tap, tilt, send and width, and Find looks objects up by
 * path. The tests cover track and terrain recycling, road curvature phases, ad readiness events,
 * cosmetic animation and scaling on narrow screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class WorldTests : Game
{
    [Fact]
    public void TheNextTrackSensorPlacesAPatchAndAnotherTrackAhead()
    {
        Ride();
        TrackManager tracks = Find("VehicleManager").GetComponent<TrackManager>();
        Find("Track_A/NextTrackSensor").transform.rotation = Quaternion.Euler(0, 180, 0);
        Do("hit Track_A/NextTrackSensor");
        // The index of the patch moved to z 256 picks the track expected next: 0 gives track_B, 1
        // gives track_C and 2 gives track_D, and that track must sit 256 further on, at z 512.
        int patch = Array.FindIndex(tracks.PatchWorlds, p => p.transform.position == new Vector3(0, 0, 256));
        Assert.InRange(patch, 0, 2);
        GameObject next = new[] { tracks.track_B, tracks.track_C, tracks.track_D }[patch];
        Assert.Equal(new Vector3(0, 0.5f, 512), next.transform.position);
        // The magnet pickup is expected between 450 and 750 units ahead of the bike.
        Assert.InRange(Find("Magnet").transform.position.z - Bike.transform.position.z, 450, 750);

        float coins = Find("Coins2").transform.position.z;
        // Placing track_C at (1, 0, 2000) must lift it to y 0.5 and also move the Coins2 group.
        tracks.Position_C_Before_B(new Vector3(1, 0, 2000));
        Assert.Equal(new Vector3(1, 0.5f, 2000), tracks.track_C.transform.position);
        Assert.NotEqual(coins, Find("Coins2").transform.position.z);
    }

    [Fact]
    public void ATerrainSensorMovesAnotherPiecePastItsOwn()
    {
        Ride();
        Do("hit Terrain2/TerrainSensor");
        // Hitting Terrain2's sensor moves exactly one of the other two pieces to z 8700, while
        // Terrain2 stays at 5800.
        var moved = new[] { "Terrain0", "Terrain1" }.Where(t => Find(t).transform.position.z == 8700).ToList();
        Assert.Single(moved);
        Assert.Equal(5800, Find("Terrain2").transform.position.z);
    }

    [Fact]
    public void TheRoadCurvesInPhasesThatEaseBackToZero()
    {
        // The large gas count keeps the run going through the 95.5 seconds of waits below.
        Gui.GasCount = 100000;
        Material road = Find("Track_A").renderer.material;
        Ride();
        Assert.Contains(Bike.CarstoRide[0].renderer.material, ShaderMover.shadMovInstance.allMat);
        // The road stays flat at 22.5 s and bends to about -0.0004 by 32.5 s. It eases back near
        // zero by 42.5 s, and a sideways bend appears by 95.5 s.
        Do("wait 22.5");
        Assert.Equal(0, road.GetFloat("_Curvature"));
        Do("wait 10");
        Assert.InRange(road.GetFloat("_Curvature"), -0.0005f, -0.0004f);
        Assert.Equal(0, road.GetFloat("_CurvatureX"));
        Assert.True(Find("ShaderController").renderer.material.GetVector("_QOffset").y < -20);
        Do("wait 10");
        Assert.InRange(road.GetFloat("_Curvature"), -0.00002f, 0.00002f);
        Do("wait 53");
        Assert.InRange(road.GetFloat("_CurvatureX"), -0.0004f, -0.0003f);
    }

    [Fact]
    public void AdsAreAskedForOncePerRunAndTheCallbacksBecomeEvents()
    {
        // Counts how often the ready event has appeared in the log. The count is 4 at this point,
        // and showing an ad or returning home each add one.
        Func<int> requests = () => Regex.Matches(log.ToString(), "onAdmAdReadyInterstitialEvent").Count;
        Assert.Equal(4, requests());
        Assert.True(AdmofiUIManager.isInterstitialReady);
        GameObject manager = Find("AdmofiAndroidManager");
        Gui.AddManager.ShowAdd();
        Assert.True(AdmofiAndroid.isReadyInterstitalAd1());
        Assert.Equal(5, requests());
        EndRide();
        Do("tap Home");
        Assert.Same(manager, Find("AdmofiAndroidManager"));
        Assert.Equal(6, requests());

        var raised = new List<string>();
        foreach (var e in typeof(AdmofiAndroidManager).GetEvents())
        {
            string name = e.Name;
            // The events are static, so handlers attach with a null target, and each handler
            // records its event's name.
            e.AddEventHandler(null, (Action)(() => raised.Add(name)));
        }
        foreach (var e in typeof(AdmofiAndroidManager).GetEvents())
        {
            // The message sent is the event name without its "Event" suffix.
            Do("send AdmofiAndroidManager " + e.Name.Replace("Event", ""));
            Assert.Equal(e.Name, raised.Last());
            if (e.Name == "onAdmCompletedEvent") Assert.False(AdmofiUIManager.isInterstitialReady);
            if (e.Name == "onAdmAdReadyInterstitialEvent") Assert.True(AdmofiUIManager.isInterstitialReady);
        }
        // One handler call is expected per event, nine in all.
        Assert.Equal(9, raised.Count);
    }

    [Fact]
    public void TheLookAndFeelPiecesMove()
    {
        Transform selectCar = Find("MenuCar").transform;
        Transform spinner = Find("Magnet").transform;
        float turned = selectCar.rotation.eulerAngles.y, spun = spinner.rotation.eulerAngles.y;
        Do("wait 0.1");
        Assert.True(selectCar.rotation.eulerAngles.y > turned);
        // Both spinners must turn exactly 20 degrees in 0.1 s, that is 200 degrees per second.
        Assert.Equal(spun + 20, spinner.rotation.eulerAngles.y, 0.1f);
        Ride();
        Do("wait 6", "tilt 0.5", "wait 0.1");
        Transform tyre = Bike.CarstoRide[0].transform.FindChild("FrontTyre");
        float roll = tyre.localRotation.eulerAngles.x;
        Vector3 body = Bike.CarstoRide[0].transform.localPosition;
        Do("wait 0.1");
        Assert.NotEqual(roll, tyre.localRotation.eulerAngles.x);
        Assert.Equal(20, tyre.localRotation.eulerAngles.y, 0.1f);
        Assert.NotEqual(body, Bike.CarstoRide[0].transform.localPosition);
        // The menu car's x position follows cos(0.4 × time), and the road lines scroll one texture
        // unit per second.
        Assert.Equal(Mathf.Cos(Time.time * 0.4f), Find("MenuCar").transform.localPosition.x, 0.01f);
        Assert.Equal(Time.time, Find("RoadLines").renderer.material.mainTextureOffset.x, 0.01f);
        Assert.True(Find("Sky").renderer.material.mainTextureOffset.x > 4);
        Do("hit Magnet");
        Transform magnet = Bike.transform.FindChild("PlayerMagnet");
        spun = magnet.rotation.eulerAngles.y;
        Do("wait 0.1");
        Assert.Equal(spun + 20, magnet.rotation.eulerAngles.y, 0.1f);
        // More than 400 log lines must read exactly "True".
        Assert.True(Regex.Matches(log.ToString(), "^True\r?$", RegexOptions.Multiline).Count > 400);
    }

    [Fact]
    public void NarrowScreensWidenTheirObjects()
    {
        // A 200 pixel wide screen must widen the panels to 1.5 and stretch the loading bar to 1.2.
        Do("width 200", "wait 0.02");
        Assert.Equal(1.5f, Find("MenuPanel").transform.localScale.x);
        EndRide();
        Do("tap Home");
        Assert.Equal(1.2f, Find("LoadingBar").transform.localScale.y);
        Do("tap Play", "tap OK", "tap Pause");
        Assert.Equal(1.5f, Find("OtherPanel").transform.localScale.x);
    }
}
