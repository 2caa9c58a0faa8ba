/*
 * Tests the traffic: where vehicles are placed, lane changes, near misses, collisions, the police
 * road block, shooting with pooled bullets and the banana peel. The helpers pick from the police
 * object's vehicle list. Moving keeps the vehicles that have started, sorted by z. Civilian takes
 * the lowest moving car that is not police. Police takes such a police car or places one 120
 * ahead. Names starting with an underscore are skipped, since the wave's last vehicle carries that
 * prefix.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrafficTests : Game
{
    static List<Vehicle> Moving()
    {
        return Bike.Police_ref.vm.vehicles.Select(v => v.GetComponent<Vehicle>()).Where(v => v.StartMove)
            .OrderBy(v => v.transform.position.z).ToList();
    }

    static Vehicle Civilian()
    {
        return Moving().First(v => v.tag != "Police" && !v.name.StartsWith("_"));
    }

    /// <summary>A police car on the road, placed ahead as the traffic placement would if none was drawn.</summary>
    static Vehicle Police()
    {
        Vehicle police = Moving().FirstOrDefault(v => v.tag == "Police" && !v.name.StartsWith("_"));
        if (police) return police;
        police = Traffic("Police1");
        police.transform.position = new Vector3(0, 0, Bike.transform.position.z + 120);
        police.TrigIntoLane();
        return police;
    }

    /// <summary>
    /// Splits x into lanes at plus and minus 2: x -3.5 gives lane 1, x 0 lane 2 and x 4 lane 3.
    /// </summary>
    static int Lane(float x) { return x < -2 ? 1 : x > 2 ? 3 : 2; }

    [Fact]
    public void TrafficIsPlacedAheadInChangingLanesAndDrivesForward()
    {
        Assert.All(Bike.Police_ref.vm.vehicles, v => Assert.Contains(v.tag, new[] { "Police", "Civic", "Truck", "MiniTruck" }));
        // Traffic is placed between 0.9 s and 1.1 s, even on the menu, eight cars per wave. The
        // first is at least 153, which is the 33 start plus 70 plus 50. Each next car is 50 to 69
        // further on in a different lane, and the third is marked as the wave's last.
        Do("wait 0.9");
        Assert.Empty(Moving());
        Do("wait 0.2");
        List<Vehicle> cars = Moving();
        Assert.Equal(8, cars.Count);
        Assert.True(cars[0].transform.position.z >= 33 + 70 + 50);
        for (int i = 1; i < cars.Count; i++)
        {
            Assert.InRange(cars[i].transform.position.z - cars[i - 1].transform.position.z, 50, 69);
            Assert.NotEqual(Lane(cars[i].transform.position.x), Lane(cars[i - 1].transform.position.x));
        }
        Assert.All(cars.Where(v => v.tag == "Police"), v => Assert.True(v.CrossLaneObject.activeSelf));
        Assert.StartsWith("_LastVehicle$", cars[2].name);
        float z = cars[0].transform.position.z;
        Ride();
        Do("wait 1");
        Assert.True(cars[0].transform.position.z > z + 20);
    }

    [Fact]
    public void AtTheLaneCrossSensorACarChangesLaneWithBlinkersAndPoliceFollowsTheBike()
    {
        Ride();
        Vehicle car = Civilian();
        car.transform.position = new Vector3(4, 0, car.transform.position.z);
        car.CrossLaneObject.SetActive(true);
        // A car at x 4 with lane crossing enabled starts crossing at the sensor, with its left
        // blinker toggling within 0.1 s. A second later it is left of 3.5 and yawed past 300
        // degrees, which is turned to the left.
        Do("hit " + car.name + "/LaneCrossSensor", "wait 0.05");
        Assert.True(car.LaneCrosser);
        bool blink = car.BlinkLeft.activeSelf;
        Do("wait 0.1");
        Assert.NotEqual(blink, car.BlinkLeft.activeSelf);
        Do("wait 0.9");
        Assert.True(car.transform.position.x < 3.5f);
        Assert.True(car.transform.rotation.eulerAngles.y > 300);

        Vehicle police = Police();
        police.transform.position = new Vector3(4, 0, police.transform.position.z);
        // With the bike at x 5.5, a crossing police car moves toward it past 4.5 and shows one of
        // its two lights.
        Bike.transform.position = new Vector3(5.5f, 2.98f, Bike.transform.position.z);
        Do("hit " + police.name + "/LaneCrossSensor", "wait 1");
        Assert.True(police.transform.position.x > 4.5f);
        Assert.True(police.BlueLight.activeSelf ^ police.RedeLight.activeSelf);
    }

    [Fact]
    public void ANearMissShowsAWordByDistanceAndMarksTheCarCrossed()
    {
        Ride();
        Vehicle car = Civilian();
        // Each near miss sets the car's layer to Crossed, so the test puts it back on
        // ObstacleLayer before the next try. The word depends on the sideways gap: 0.5 gives
        // Idiot, 1.5 Stupid, 2.2 Hey, 2.7 Watch it, and 3.5 nothing. The 1.05 s wait clears each
        // word.
        var words = new[] { 0.5f, 1.5f, 2.2f, 2.7f, 3.5f }.Select(dx =>
        {
            car.gameObject.layer = LayerMask.NameToLayer("ObstacleLayer");
            car.transform.position = new Vector3(Bike.transform.position.x + dx, 0, car.transform.position.z);
            string line = Do("hit CloseSensor " + car.name);
            Assert.Equal(LayerMask.NameToLayer("Crossed"), car.gameObject.layer);
            Do("wait 1.05");
            return line;
        }).ToList();
        Assert.Contains("Idiot=Idiot", words[0]);
        Assert.Contains("Stupid=Stupid", words[1]);
        Assert.Contains("Hey=Hey", words[2]);
        Assert.Contains("WatchIt=Watch it", words[3]);
        Assert.DoesNotContain("Idiot=", words[4]);
        Assert.DoesNotContain("Watch", words[4]);
        Assert.DoesNotContain("Idiot=", host.Screen());
        Assert.DoesNotContain("Horn", log.ToString());
        // Only after 3 s of accelerating does a near miss sound the horn.
        Do("hold Touch", "wait 3");
        car.gameObject.layer = LayerMask.NameToLayer("ObstacleLayer");
        car.transform.position = new Vector3(Bike.transform.position.x + 1, 0, car.transform.position.z);
        Do("hit CloseSensor " + car.name);
        Assert.Contains("Horn", log.ToString());
    }

    [Fact]
    public void PassedCarsGoBackToTheirSlotAndTheLastOnePlacesANewWave()
    {
        Ride();
        Vehicle car = Civilian();
        car.gameObject.layer = LayerMask.NameToLayer("Crossed");
        // A passed car is parked inactive at x -20 and leaves 7 moving. When the last vehicle
        // passes, its prefix is dropped and a new wave of 8 is placed: the 6 left plus 8 gives 14.
        Do("hit EndTrigger " + car.name);
        Assert.False(car.gameObject.activeSelf);
        Assert.False(car.StartMove);
        Assert.Equal(-20, car.transform.position.x);
        Assert.Equal(LayerMask.NameToLayer("ObstacleLayer"), car.gameObject.layer);
        Assert.Equal(7, Moving().Count);

        Vehicle last = Moving().First(v => v.name.StartsWith("_LastVehicle$"));
        string name = last.name.Substring("_LastVehicle$".Length);
        Do("hit EndTrigger " + last.name);
        Assert.Equal(name, last.name);
        Assert.Equal(14, Moving().Count);
    }

    [Fact]
    public void HittingACarShakesTheCameraAndDropsTheSpeed()
    {
        Ride();
        Do("wait 4");
        Vehicle car = Civilian();
        // A hit drops the speed under 200 and shakes the camera off its 0.8-of-x follow for under
        // 0.1 s.
        Do("hit " + car.name, "wait 0.02");
        Assert.True(Bike.ShakeTime);
        Assert.True(Bike.speed < 200);
        Transform cam = Camera.main.transform;
        Assert.NotEqual(Bike.transform.position.x * 0.8f, cam.position.x);
        Do("wait 0.1");
        Assert.False(Bike.ShakeTime);
        Assert.Equal(Bike.transform.position.x * 0.8f, cam.position.x, 0.01f);
    }

    [Fact]
    public void HittingTheRoadBlockKnocksThePoliceCarAway()
    {
        Ride();
        for (int n = 0; n < 4; n++) Do("hit GasStation");
        Bike.transform.position = new Vector3(0, 2.98f, Find("GasStation").transform.position.z - 390);
        Do("wait 13");
        var police = Find("RoadBlockLeft").GetComponent<Vehicle>();
        MeshFilter mesh = police.rendrer.GetComponent<MeshFilter>();
        Mesh whole = mesh.mesh;
        // The struck police car shows the hit mesh and is knocked forward with the checkpoint
        // hidden. Two seconds later it is gone, with its mesh and the checkpoint restored.
        Do("hit RoadBlockLeft");
        Assert.Same(Gui.PoliceHitMesh, mesh.mesh);
        Assert.False(Gui.CheckPoint.activeSelf);
        Assert.True(police.rigidbody.velocity.z > 0);
        Do("wait 2");
        Assert.False(police.gameObject.activeSelf);
        Assert.Same(whole, mesh.mesh);
        Assert.True(Gui.CheckPoint.activeSelf);
    }

    [Fact]
    public void ShootingFiresOnePooledBulletPerFifthOfASecond()
    {
        Ride();
        // The Banana tap already fires pooled bullet 1 ahead of the bike. A ShootArea tap at once
        // adds none, but one 0.2 s later fires a second. A bullet covers more than 50 in 0.5 s and
        // is gone by 1.5 s.
        Do("tap Banana");
        GameObject bullet = Find("Bullet");
        Assert.Same(Gui.Missilescollection[1], bullet);
        Assert.True(bullet.transform.position.z > Bike.transform.position.z);
        Do("tap ShootArea");
        Assert.Single(Gui.Missilescollection, b => b.activeSelf);
        Do("wait 0.2", "tap ShootArea");
        Assert.Equal(2, Gui.Missilescollection.Count(b => b.activeSelf));
        float z = bullet.transform.position.z;
        Do("wait 0.5");
        Assert.True(bullet.transform.position.z > z + 50);
        Do("wait 1");
        Assert.False(bullet.activeSelf);
    }

    [Fact]
    public void ABulletBlowsACarIntoChunksThatResetLater()
    {
        Ride();
        Vehicle car = Civilian();
        Do("tap Banana");
        // The shot car hides its body, turns its collider off and spawns chunks whose Main part
        // flies up. After 1.5 s it is parked and restored, and its chunks are destroyed, so the
        // destroyed object compares as false.
        string line = Do("hit Bullet " + car.name);
        Assert.False(Gui.Missilescollection[1].activeSelf);
        Assert.False(car.rendrer.gameObject.activeSelf);
        Assert.True(car.CheckHit());
        Assert.False(car.collider.enabled);
        Transform chunks = car.transform.FindChild(car.tag + "Chunks(Clone)");
        Assert.True(chunks.FindChild("Main").rigidbody.velocity.y > 0);
        Assert.Contains("DonotShoot=Do Not Shoot Civilians", Do("wait 1.5"));
        Assert.False(car.gameObject.activeSelf);
        Assert.True(car.rendrer.gameObject.activeSelf);
        Assert.True(car.collider.enabled);
        Assert.False(chunks.gameObject.activeSelf);
        Assert.False(chunks.gameObject, "a civilian's chunks are destroyed");
    }

    [Fact]
    public void AShotPoliceCarGivesGasAndAFlyingCan()
    {
        Ride();
        Vehicle police = Police();
        int gas = Gui.GasCount;
        // A shot police car adds 100 gas and uses pooled police chunks whose material is
        // registered with ShaderMover until the message shows. A gas can flies in toward the bike
        // a second later.
        Do("tap Banana", "hit Bullet " + police.name);
        Assert.Equal(gas + 100, Gui.GasCount);
        Assert.True(Gui.ChunksPolice[1].activeSelf);
        Material chunk = Gui.ChunksPolice[1].transform.GetChild(0).renderer.material;
        Assert.Contains(chunk, ShaderMover.shadMovInstance.allMat);
        Do("wait 1");
        GameObject can = Gui.GasCans[0];
        Assert.True(can.activeSelf);
        float distance = Mathf.Abs(can.transform.position.z - Bike.transform.position.z);
        Assert.Contains("DonotShoot=Shoot Cops to get Gas", Do("wait 0.5"));
        Assert.Equal(3, Gui.copMesCount);
        Assert.True(!can.activeSelf || Mathf.Abs(can.transform.position.z - Bike.transform.position.z) < distance);
        Assert.DoesNotContain(chunk, ShaderMover.shadMovInstance.allMat);
    }

    [Fact]
    public void TheThirdCivilianShotBringsThePoliceWhoEndTheGame()
    {
        Ride();
        for (int i = 0; i < 3; i++)
        {
            Vehicle car = Civilian();
            Assert.Contains("DonotShoot=Do Not Shoot Civilians", Do("tap Banana", "hit Bullet " + car.name, "wait 1.5"));
            // BrokeTheLaw is set only on the third civilian shot. The police then crash the bike,
            // and a missile hit frees the bike's constraints and throws it up before the end
            // screen.
            Assert.Equal(i < 2, !Bike.BrokeTheLaw);
            Do("wait 0.3");
        }
        Do("wait 2.4");
        Assert.True(Bike.Police_ref.PoliceEnds);
        Assert.True(Bike.isCrashed);
        Do("hit Missile(Clone)");
        Assert.Equal(RigidbodyConstraints.None, Bike.rigidbody.constraints);
        Assert.True(Bike.rigidbody.velocity.y > 0);
        Assert.True(Gui.VehicleExploreEffect.activeSelf);
        Assert.Matches(@"CurrentScore=\d+ HiScore=", Do("wait 4"));
        Assert.True(GameGUIFSM.GameEnd);
    }

    [Fact]
    public void TheBananaPeelFliesComesBackAndTripsACar()
    {
        Ride();
        Transform peel = Find("BananaPeel").transform;
        // The thrown peel spins past z 100 and is back at rest at 0, 1, 40 after 3.1 s, kinematic.
        // A car that hits it says Gotcha and is made to cross lanes at speed 3.
        Do("send BananaPeel ThrowBanana", "wait 0.5");
        Assert.True(peel.position.z > 100);
        Assert.NotEqual(0, peel.rotation.eulerAngles.y);
        Do("wait 2.6");
        Assert.Equal(new Vector3(0, 1, 40), peel.position);
        Assert.True(peel.rigidbody.isKinematic);

        Vehicle car = Civilian();
        Assert.Contains("Gotcha=Gotcha", Do("hit BananaPeel " + car.name));
        Assert.True(car.LaneCrosser);
        Assert.Equal(3, car.LaneShiftingSpeed);
        Assert.DoesNotContain("Gotcha", Do("wait 2.1"));
    }
}
