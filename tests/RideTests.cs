/*
 * Checks the ride itself: tilt steering with the walls and camera following, accelerating,
 * distance scoring and car unlocks, gas use and buying gas, the gas station and its police road
 * block, coins, the magnet, invincibility and the ramp jump. Each test starts a ride with Ride,
 * then advances time with waits, sets positions or GUI values directly, and raises pickups with
 * hit actions before reading Bike and Gui. Distances count from the bike's start near z 33, so z
 * 33 + d means d metres driven.
 */
using UnityEngine;
using Xunit;

public class RideTests : Game
{
    [Fact]
    public void TiltSteersAndTheWallsAndCameraFollow()
    {
        Ride();
        // The 2.1 s intro plus 1 s gets the bike running before the tilt. The camera then follows
        // at 0.8 of the bike's x, 74 behind it, and rolls by 0.65 of x in degrees; for bike x 2
        // that gives camera x 1.6 and a 1.3 degree roll.
        Do("wait 1", "tilt 0.5", "wait 0.3");
        Vector3 bike = Bike.transform.position;
        Assert.Equal(BikeFSM.BikeState.RightTurn, Bike.State);
        Assert.True(bike.x > 1);
        Assert.InRange(bike.z - Bike.Walls.position.z, 0, 1.3f);
        Transform cam = Camera.main.transform;
        Assert.Equal(bike.x * 0.8f, cam.position.x, 0.05f);
        Assert.Equal(bike.z - 74, cam.position.z, 0.05f);
        Assert.Equal(bike.x * 0.65f, cam.rotation.eulerAngles.z, 0.05f);
        // A tilt of 0.1 counts as straight, so the state returns to Running.
        Do("tilt 0.1", "wait 0.1");
        Assert.Equal(BikeFSM.BikeState.Running, Bike.State);
        Do("tilt -0.5", "wait 0.1");
        Assert.Equal(BikeFSM.BikeState.LeftTurn, Bike.State);
    }

    [Fact]
    public void TheBikeIsPushedBackInsideSix()
    {
        Ride();
        // Full right tilt for 3 s leaves x between 5 and 6.3, so the push back past 6 allows only
        // a small overshoot.
        Do("tilt 1", "wait 3");
        Assert.InRange(Bike.transform.position.x, 5, 6.3f);
    }

    [Fact]
    public void HoldingSpeedsUpAndLettingGoReturnsToCruise()
    {
        Ride();
        // After 6 s the cruise speed is 3000; holding for 3 s passes 7000 with the speed particles
        // and a wider view, and a second after release the speed is back to 3000.
        Do("wait 6");
        Assert.Equal(3000, Bike.speed);
        Do("hold Touch", "wait 3");
        Assert.True(Bike.speed > 7000);
        Assert.True(Bike.HiSpeedParticleEffect.activeSelf);
        float fov = Camera.main.fieldOfView;
        Assert.True(fov > 58);
        Do("release", "wait 1");
        Assert.Equal(3000, Bike.speed);
        Assert.False(Bike.HiSpeedParticleEffect.activeSelf);
        Assert.True(Camera.main.fieldOfView < fov);
    }

    [Fact]
    public void DistancePastTheHiScoreAndUnlockScoreUnlocksTheNextCar()
    {
        string line = Ride();
        Assert.Contains("Score=0 m", line);
        // Placing the bike 15010 past the start beats both the default hi score of 100 and the
        // 15000 m unlock score, so the Cars pref becomes 1 and the unlock message clears within
        // 3.1 s.
        Bike.transform.position = new Vector3(0, 2.98f, 33 + 15010);
        line = Do("wait 0.1");
        Assert.Matches(@"Score=150\d\d m", line);
        Assert.Contains("TapToSpeed=Car Unlocked", line);
        Assert.Equal(1, Pref("Cars"));
        Assert.DoesNotContain("Car Unlocked", Do("wait 3.1"));
    }

    [Fact]
    public void NoUnlockBelowTheHiScoreOrTheUnlockScore()
    {
        // A hi score of 20000 above the 15010 driven blocks the unlock. After Fresh clears the
        // prefs, 14000 m is still short of 15000.
        Fresh("HiScore=20000\n");
        Ride();
        Bike.transform.position = new Vector3(0, 2.98f, 33 + 15010);
        Do("wait 0.1");
        Assert.False(PlayerPrefs.HasKey("Cars"));
        Fresh("");
        Ride();
        Bike.transform.position = new Vector3(0, 2.98f, 33 + 14000);
        Do("wait 0.1");
        Assert.False(PlayerPrefs.HasKey("Cars"));
    }

    [Fact]
    public void GasFallsACanASecondThenRunsDryAndAsksToBuy()
    {
        Ride();
        string before = Gui.GasText.text;
        Do("wait 1");
        // The first number of GasText is the can count, one lower after each second.
        Assert.Equal(float.Parse(before.Split(' ')[0]) - 1, float.Parse(Gui.GasText.text.Split(' ')[0]));
        Assert.Matches(@"GasText=\d+ Can", host.Screen());
        float bar = Gui.GasRefill.transform.localScale.x;
        Do("wait 1");
        Assert.True(Gui.GasRefill.transform.localScale.x < bar);
        // At most 15 further seconds run the gas out. After that the text reads Nill GAS, the
        // background blinks within 0.2 s, the bike slows, and RunDry reaches the buy panel with
        // time stopped.
        for (int i = 0; i < 15 && !Bike.EmptyGas; i++) Do("wait 1");
        Do("wait 1.1");
        Assert.Equal("Nill GAS", Gui.GasText.text);
        Assert.True(Bike.EmptyGas);
        bool blink = Gui.GasBG.activeSelf;
        Do("wait 0.2");
        Assert.NotEqual(blink, Gui.GasBG.activeSelf);
        float speed = Bike.speed;
        Do("wait 0.5");
        Assert.True(Bike.speed < speed);
        string line = RunDry();
        Assert.Contains("BuyGasText=Buy Gas to continue BuyGasPrice=x 1000", line);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Bike.speed <= 21);
    }

    [Fact]
    public void BuyingGasPaysFromRunCoinsFirstAndTheGameEndSavesTheRest()
    {
        RideUntilDry();
        // With 1500 run coins, the 1000 price leaves 500 and GasCount reads 2000. The next panel
        // asks 2000, and skipping to the end saves the 500 on top of 0 saved coins.
        Gui.CoinsCollected = 1500;
        Do("tap BuyGas");
        Assert.False(Gui.BuyGas.activeSelf);
        Assert.Equal(500, Gui.CoinsCollected);
        Assert.Equal(2000, Gui.GasCount);
        Assert.Equal(1, Time.timeScale);
        Do("wait 2");
        Assert.False(Bike.EmptyGas);
        Assert.True(Bike.speed > 100, "the bike drives on");
        Assert.Contains("BuyGasPrice=x 2000", RunDry());
        Do("tap Skip", "wait 4");
        Assert.Equal(500, Pref("Coins"));
    }

    [Fact]
    public void BuyingGasTakesTheRestFromSavedCoins()
    {
        Fresh("Coins=1500\n");
        RideUntilDry();
        // 200 run coins pay part of the 1000 and the other 800 comes from the 1500 saved, so 700
        // stays saved.
        Gui.CoinsCollected = 200;
        Do("tap BuyGas");
        Assert.Equal(0, Gui.CoinsCollected);
        RunDry();
        Do("tap Skip", "wait 4");
        Assert.Equal(700, Pref("Coins"));
    }

    [Fact]
    public void TooFewCoinsCannotBuyAndSkipBringsThePolice()
    {
        Fresh("Coins=500\n");
        RideUntilDry();
        // 500 saved plus 499 run coins is under 1000, so nothing is bought. Skip then brings the
        // police 10 to 20 behind the bike, and the end saves all 999.
        Gui.CoinsCollected = 499;
        Assert.Contains("BuyGasText=Less coins to Buy", Do("tap BuyGas"));
        Assert.True(Gui.BuyGas.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1000, Gui.GasCount);
        Do("tap Skip", "wait 1.1");
        Assert.True(Bike.Police_ref.PoliceEnds);
        Assert.InRange(Bike.transform.position.z - Bike.Police_ref.transform.position.z, 10, 20);
        Do("wait 3");
        Assert.True(GameGUIFSM.GameEnd);
        Assert.Equal(999, Pref("Coins"));
    }

    [Fact]
    public void TheGasStationFillsAndMovesFurther()
    {
        Ride();
        GameObject station = Find("GasStation");
        Assert.Equal(3000, station.transform.position.z);
        int gas = Gui.GasCount;
        // A station hit adds 2500 gas and moves the station from 3000 to 6500. After eleven hits
        // in all, the twelfth moves it 7500 further.
        Do("hit GasStation");
        Assert.Equal(gas + 2500, Gui.GasCount);
        Assert.Equal(6500, station.transform.position.z);
        for (int n = 3; n <= 12; n++) Do("hit GasStation");
        float z = station.transform.position.z;
        Do("hit GasStation");
        Assert.Equal(z + 7500, station.transform.position.z);
    }

    [Fact]
    public void APoliceRoadBlockStandsBeforeTheStationUntilItIsReached()
    {
        Ride();
        for (int n = 0; n < 4; n++) Do("hit GasStation");
        GameObject station = Find("GasStation");
        Vehicle moving = Traffic("Police1");
        // The police car is put 200 past the station and the bike 390 before it. After 13 s the
        // road block stands 100 before the station, the moving police car is held by drag 50, and
        // reaching the station clears the block.
        moving.TrigIntoLane();
        moving.transform.position = new Vector3(0, 0, station.transform.position.z + 200);
        Bike.transform.position = new Vector3(0, 2.98f, station.transform.position.z - 390);
        Do("wait 13");
        GameObject left = Find("RoadBlockLeft"), right = Find("RoadBlockRight");
        Assert.True(left && right);
        Assert.Equal(station.transform.position.z - 100, left.transform.position.z);
        Assert.Equal(3.5f, right.transform.position.x);
        Assert.True(GameGUIFSM.RoadBlocked);
        Assert.Equal(50, moving.rigidbody.drag);
        Do("hit GasStation");
        Assert.False(GameGUIFSM.RoadBlocked);
    }

    [Fact]
    public void CoinsCountFlyToTheBikeHideAndComeBack()
    {
        Ride();
        Do("wait 4");
        Transform coin = Find("Coins1/Coin2").transform;
        Vector3 slot = coin.localPosition;
        // The coin counts on hit, hides within 0.3 s and is back at its slot by 1.6 s. The next
        // track sensor moves its group 199 to 400 ahead and shows it again.
        Bike.transform.position = coin.position;
        Assert.Contains("Coins=1", Do("hit Coins1/Coin2"));
        Do("wait 0.3");
        Assert.False(coin.renderer.enabled);
        Assert.True(coin.GetComponent<CoinSensor>().CoinPickEffect.activeSelf == false);
        Do("wait 1.3");
        Assert.Equal(slot, coin.localPosition);
        Do("hit Track_A/NextTrackSensor");
        float ahead = coin.parent.position.z - Bike.transform.position.z;
        Assert.InRange(ahead, 199, 400);
        Assert.True(coin.renderer.enabled);
    }

    [Fact]
    public void TheMagnetGrowsTheCoinCollidersForEightSeconds()
    {
        Ride();
        Do("hit Magnet");
        var box = (BoxCollider)Find("Coins2/Coin4").collider;
        Assert.True(Bike.transform.FindChild("PlayerMagnet").gameObject.activeSelf);
        Assert.False(Find("Magnet") != null);
        // The magnet turns coin colliders into 40 by 5 by 20 boxes centred 20 back. They still
        // hold at 7.9 s and are back to 2 by 5 by 5 at 8.1 s.
        Assert.Equal(new Vector3(40, 5, 20), box.size);
        Assert.Equal(new Vector3(0, 0, -20), ((BoxCollider)Find("Coins1/Coin0").collider).center);
        Do("wait 7.9");
        Assert.Equal(new Vector3(40, 5, 20), box.size);
        Do("wait 0.2");
        Assert.Equal(new Vector3(2, 5, 5), box.size);
        Assert.False(Bike.transform.FindChild("PlayerMagnet").gameObject.activeSelf);
    }

    [Fact]
    public void TheInvincibilityBoxShieldsTheBikeForItsTime()
    {
        Ride();
        Do("hit InvincibleBox");
        Assert.Equal(LayerMask.NameToLayer("InvincibleLayer"), Bike.gameObject.layer);
        Assert.True(Bike.ShieldInvEffect.activeSelf);
        // EnergyTime starts at 3 and drops once a second, and the bike returns to BikeLayer when
        // it runs out.
        Assert.Equal(3, Bike.EnergyTime);
        Do("wait 1");
        Assert.Equal(2, Bike.EnergyTime);
        Do("wait 2");
        Assert.Equal(LayerMask.NameToLayer("BikeLayer"), Bike.gameObject.layer);
        Assert.False(Bike.ShieldInvEffect.activeSelf);
        Assert.False(Bike.IsInvincibleActivated);
    }

    [Fact]
    public void TheRampLiftsTheBikeAndLandsItRunning()
    {
        Ride();
        Do("wait 1");
        Assert.Contains("state=Jump", Do("send Bike BikeJumpbyRamp"));
        // Half a second into the ramp jump the bike is above 4 without smoke; by 1.3 s it has
        // landed at 2.98 and is running again.
        Do("wait 0.5");
        Assert.True(Bike.transform.position.y > 4);
        Assert.False(Bike.smoke.activeSelf);
        Do("wait 0.8");
        Assert.Equal(BikeFSM.BikeState.Running, Bike.State);
        Assert.Equal(2.98f, Bike.transform.position.y, 2);
        Assert.False(Bike.Jumping);
        Assert.True(Bike.smoke.activeSelf);
        Do("tap Jump");
        Assert.True(Bike.Jumping);
    }
}
