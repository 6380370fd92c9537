/*
 * Tests trap and effect components on game objects built in code, stepping frames or waiting
 * seconds and checking positions, angles, flags and materials. Inspector values go in through
 * public fields, or through Set by reflection for private serialized ones. Linear gives curves
 * whose value grows evenly with time. Angle folds Unity's 0–360 euler readings so ranges around
 * zero work. Components are often added to an inactive object and then activated, so their fields
 * are set before the component wakes. The last test also checks three Tools rounding and mapping
 * helpers with fixed numbers.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Gameplay
{
    // The level's traps and visual helpers on objects the test builds, as the level scene would hold them.
    public class TrapTests : EngineTest
    {
        // An inspector value of a private serialized field.
        private static void Set(object target, string field, object value)
        {
            // Type.GetField on the runtime type finds no private field declared in a base class. A
            // missing name gives null, and SetValue then throws a NullReferenceException.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        private static AnimationCurve Linear(float to)
        {
            // Both keys have tangents equal to the slope to, so the Hermite curve is a straight
            // line from 0 to to: Linear(2) at 0.5 gives 1.
            return new AnimationCurve(new Keyframe { time = 0, value = 0, inTangent = to, outTangent = to }, new Keyframe { time = 1, value = to, inTangent = to, outTangent = to });
        }

        private static float Angle(float degrees)
        {
            // eulerAngles are in 0–360, so 359 comes back as -1 and a swing back to zero can be
            // checked with a range of -1 to 1.
            return degrees > 180 ? degrees - 360 : degrees;
        }

        [Fact]
        public void TimedTrapsWaitThenSwingThrustAndFlameInCycles()
        {
            var axe = new GameObject("Axe").AddComponent<TrapAxeAuto>();
            axe.delay = 1;
            axe.timer = 1;
            axe.anima = Linear(1);
            axe.angleStart = 0;
            axe.angleFinish = 90;
            var spear = new GameObject("Spear").AddComponent<TrapSpearAuto>();
            spear.startDelay = 1;
            spear.delay = 1;
            spear.timer = 1;
            spear.anima = Linear(2);
            var flame = new GameObject("Flame").AddComponent<TrapFlameThrowerAuto>();
            flame.delay = 1;
            flame.timer = 1;
            flame.anima = Linear(1);
            flame.PS = new GameObject("Fire").AddComponent<ParticleSystem>();
            var wheel = new GameObject("Wheel");
            wheel.AddComponent<Rigidbody>();
            wheel.AddComponent<TrapRotate>().speedX = 0;
            wheel.GetComponent<TrapRotate>().speedY = 0;
            wheel.GetComponent<TrapRotate>().speedZ = 2;

            // At 0.5 s every trap is still in its one-second delay: no fire and a flame scaled to
            // zero height.
            Wait(0.5f);
            Assert.False(flame.PS.isPlaying);
            Assert.Equal(0, flame.transform.localScale.y);
            // At 1.5 s the axe is half way through its one-second swing from 0 to 90 on a linear
            // curve, about 45 degrees. The flame's scale is about 0.5 for the same reason.
            Wait(1);
            // Half way through the axe's first swing and the flame's burst.
            Assert.InRange(Angle(axe.transform.localRotation.eulerAngles.z), 30, 60);
            Assert.True(flame.PS.isPlaying);
            Assert.InRange(flame.transform.localScale.y, 0.3f, 0.7f);
            // The spear is still at rest at 1.5 s.
            Assert.Equal(0, spear.transform.localPosition.x);
            // At 2.2 s the axe's swing ended at 2.0 s and holds 90 degrees, and the flame has
            // stopped.
            Wait(0.7f);
            Assert.InRange(Angle(axe.transform.localRotation.eulerAngles.z), 89, 91);
            Assert.False(flame.PS.isPlaying);
            // The spear waited out its start delay too; it thrusts toward -X.
            Wait(0.9f);
            // Linear(2) ends at 2, and the thrust goes toward -X, so the spear rests at -2.
            Assert.InRange(spear.transform.localPosition.x, -2.01f, -1.99f);
            // The next swing goes back.
            Wait(1);
            Assert.InRange(Angle(axe.transform.localRotation.eulerAngles.z), -1, 1);
            Assert.InRange(Angle(wheel.transform.rotation.eulerAngles.z), -180, 180);
            // The third argument is a precision of three decimals: the wheel turns only around z,
            // so x stays 0.
            Assert.Equal(0, wheel.transform.rotation.eulerAngles.x, 3);
        }

        [Fact]
        public void AnArrowFliesToItsEndKillsThePlayerItMeetsAndIsGoneThreeSecondsLater()
        {
            // The character spawns at the start point (2,1,0), twelve units along the arrow's path
            // from -10 to 20.
            var game = Level.Build();
            Frames.Step(Frame);
            var player = game.Character;
            player.tag = "Player";
            var dead = 0;
            game.characterDead += () => dead++;

            var launcher = new GameObject("Launcher");
            launcher.transform.position = new Vector3(-10, 1, 0);
            var arrow = new GameObject("Arrow");
            arrow.AddComponent<Collider>().isTrigger = true;
            new GameObject("Trail").AddComponent<TrailRenderer>().transform.SetParent(arrow.transform);
            var fly = arrow.AddComponent<TrapArrowFly>();
            fly.spawn = launcher;
            fly.Init(new Vector3(-10, 1, 0), new Vector3(20, 1, 0), Vector3.zero);
            // The hit falls between 0.1 and 0.2 s, so the arrow covers those 12 units in that
            // window.
            Wait(0.1f, 0.01f);
            Assert.Equal(0, dead);
            Wait(0.1f, 0.01f);
            Assert.Equal(1, dead);
            Assert.False(game.CharacterControls.enabled);
            // Thrown away from the launcher, with the arrow stuck in it.
            Assert.True(player.GetComponent<Rigidbody>().velocity.x > 0);
            // The arrow sticks in the player, with its collider and trail turned off, so it
            // neither hits again nor draws.
            Assert.Equal(player.transform, arrow.transform.parent);
            Assert.False(arrow.GetComponent<Collider>().enabled);
            Assert.False(arrow.GetComponentInChildren<TrailRenderer>().enabled);
            Wait(3.1f);
            // Unity's overloaded == reports a destroyed object as null, so this shows the arrow
            // was destroyed after its three seconds.
            Assert.True(arrow == null);

            // A wall stops an arrow where it is.
            var wall = new GameObject("Wall").AddComponent<Collider>();
            // The wall is centred at y 5 on the arrow's vertical path from y 0 to 20, so the arrow
            // should stop just below it, between 3.9 and 5.
            wall.transform.position = new Vector3(-20, 5, 0);
            var other = new GameObject("Arrow2");
            other.AddComponent<Collider>().isTrigger = true;
            other.AddComponent<Rigidbody>();
            new GameObject("Trail").AddComponent<TrailRenderer>().transform.SetParent(other.transform);
            other.AddComponent<TrapArrowFly>().Init(new Vector3(-20, 0, 0), new Vector3(-20, 20, 0), Vector3.zero);
            Wait(0.3f, 0.01f);
            Assert.InRange(other.transform.position.y, 3.9f, 5);
            Wait(1);
            // A second later it has not moved, and the count still at 1 shows this arrow killed no
            // one.
            Assert.InRange(other.transform.position.y, 3.9f, 5);
            Assert.Equal(1, dead);
        }

        [Fact]
        public void TheCrusherFallsWhenSetOffAndHurtsOnlyWhileMovingFast()
        {
            var crusher = new GameObject("Crusher");
            // AddComponent on an inactive object defers Awake, so the collider, dust and axis are
            // set before the trap first runs.
            crusher.SetActive(false);
            var body = crusher.AddComponent<Rigidbody>();
            var trap = crusher.AddComponent<TrapFreeCrushDown>();
            trap._collider = crusher.AddComponent<Collider>();
            trap.ps = new GameObject("Dust").AddComponent<ParticleSystem>();
            trap.Axis = TrapFreeCrushDown.FreeAxis.Y;
            crusher.SetActive(true);
            Frames.Step(Frame);
            Assert.Equal((RigidbodyConstraints)126, body.constraints);
            // Until the trap is set off, its collider stays off.
            Assert.False(trap._collider.enabled);

            // active is a one-shot: the next frame consumes it and sets it back to false.
            trap.active = true;
            Frames.Step(Frame);
            Assert.False(trap.active);
            // Once set off, only position Z and rotation X and Z stay frozen, so the body can
            // fall.
            Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionZ, body.constraints);
            // Dust plus one more particle system now exist.
            Assert.Equal(2, Object.FindObjectsOfType<ParticleSystem>().Length);
            body.velocity = new Vector3(0, -3, 0);
            Frames.Step(Frame);
            // At 3 units per second the collider is on, and at 0.5 it is off, so it hurts only
            // while moving fast.
            Assert.True(trap._collider.enabled);
            body.velocity = new Vector3(0, -0.5f, 0);
            Frames.Step(Frame);
            Assert.False(trap._collider.enabled);
        }

        [Fact]
        public void TrapEffectsSplashAtTheWaterlineAndSetThePlayerAlightOnce()
        {
            var player = new GameObject("Player") { tag = "Player" };
            player.AddComponent<Collider>();
            player.AddComponent<Rigidbody>();
            var death = player.AddComponent<CharacterDeath>();
            player.transform.position = new Vector3(3, 10, 0);

            var water = new GameObject("Water");
            water.transform.position = new Vector3(3, 0, 0);
            // A water box 4 high centred at y 0 has its top at y 2. The expected splash point
            // below takes that height, the player's x of 3, and z 2.1.
            water.transform.localScale = new Vector3(20, 4, 1);
            water.AddComponent<Collider>().isTrigger = true;
            var splash = water.AddComponent<TrapEffect>();
            splash.particleSystemEffectBig = new GameObject("Splash");
            // Both effect objects are inactive and act as templates for the copies the traps make.
            splash.particleSystemEffectBig.SetActive(false);

            var fire = new GameObject("Flamethrower");
            fire.transform.position = new Vector3(30, 0, 0);
            fire.AddComponent<Collider>().isTrigger = true;
            var burn = fire.AddComponent<TrapEffect>();
            burn.trapEffect = TrapEffect.TrapMode.FlameThrower;
            burn.particleSystemEffectBig = new GameObject("Fire");
            burn.particleSystemEffectBig.SetActive(false);

            player.transform.position = new Vector3(3, 1, 0);
            Frames.Step(Frame);
            // Instantiate names a copy with the "(Clone)" suffix. Single throws on none or
            // several, so exactly one splash was made.
            var made = System.Linq.Enumerable.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Splash(Clone)");
            Assert.Equal(new Vector3(3, 2, 2.1f), made.transform.position);

            player.transform.position = new Vector3(30, 0, 0);
            Frames.Step(Frame);
            Assert.Equal("fire_trap", death.EffectTrap.name);
            Assert.Equal(player.transform, death.EffectTrap.transform.parent);
            var first = death.EffectTrap;
            player.transform.position = new Vector3(50, 0, 0);
            Frames.Step(Frame);
            player.transform.position = new Vector3(30, 0, 0);
            Frames.Step(Frame);
            // Leaving and entering the fire again keeps the same effect object, so a player is set
            // alight only once.
            Assert.Same(first, death.EffectTrap);
        }

        [Fact]
        public void ParticlesFlyToTheirTargetAndDieThere()
        {
            var emitter = new GameObject("Coins");
            // Inactive while the private fields are set by reflection, so the mover wakes with its
            // system, target and acceleration in place.
            emitter.SetActive(false);
            var particles = emitter.AddComponent<ParticleSystem>();
            var mover = emitter.AddComponent<MoveParticlesToTarget>();
            var target = new GameObject("Counter").transform;
            target.position = new Vector3(1, 0, 0);
            Set(mover, "m_particleSystem", particles);
            Set(mover, "m_target", target);
            Set(mover, "m_speedAcceleration", 10f);
            emitter.SetActive(true);
            particles.Emit(3);
            Wait(0.3f);
            var live = new ParticleSystem.Particle[3];
            // After 0.3 s all three particles are alive and moving in +x toward the target at
            // (1,0,0).
            Assert.Equal(3, particles.GetParticles(live));
            Assert.True(live[0].velocity.x > 0);
            Wait(2);
            // Two seconds later none remain, because particles are removed on reaching the target.
            Assert.Equal(0, particles.particleCount);
        }

        [Fact]
        public void VisualHelpersTurnScrollCountAndSwapTheirMaterial()
        {
            var target = new GameObject("Target").transform;
            target.position = new Vector3(10, 0, 0);
            var look = new GameObject("Look").AddComponent<LookAtBehaviour>();
            look.Target = target;
            var spin = new GameObject("Spin").AddComponent<RotateBehaviour>();
            spin.RotationAmount = new Vector3(0, 0, 45);
            var river = new GameObject("River");
            var material = new Material((Shader)null);
            river.AddComponent<Renderer>().sharedMaterial = material;
            river.AddComponent<ScrollBehaviour>().uvAnimationRate = new Vector2(0.5f, 0);
            var fps = new GameObject("Fps");
            fps.AddComponent<Text>();
            fps.AddComponent<FPS>();
            Wait(1.05f);
            // From the origin, a target at (10,0,0) lies along +x, which is a yaw of 90 degrees.
            Assert.InRange(look.transform.rotation.eulerAngles.y, 89.9f, 90.1f);
            // 45 degrees per second over 1.05 s gives about 47.
            Assert.InRange(spin.transform.rotation.eulerAngles.z, 45, 50);
            // 0.5 per second over 1.05 s gives an offset of about 0.525.
            Assert.InRange(material.GetTextureOffset("_MainTex").x, 0.5f, 0.55f);
            // The counter text is parsed with the invariant culture, so a decimal point reads the
            // same on any machine.
            Assert.InRange(float.Parse(fps.GetComponent<Text>().text, System.Globalization.CultureInfo.InvariantCulture), 28, 34);

            // The lightning effect puts its own material on the image while enabled.
            var icon = new GameObject("Icon");
            // Inactive until the image and texture are set, so enabling the effect finds them.
            icon.SetActive(false);
            var image = icon.AddComponent<Image>();
            var original = image.material;
            var lightning = icon.AddComponent<_2dxFX_Lightning>();
            lightning.m_image = image;
            lightning.m_Texture = new Texture2D();
            icon.SetActive(true);
            var effect = image.material;
            Assert.NotSame(original, effect);
            Assert.Same(lightning.m_Texture, effect.GetTexture("_MainTex2"));
            lightning.m_Alpha = 0.25f;
            Frames.Step(Frame);
            // An alpha of 0.25 reaches the shader as 1 - 0.25 = 0.75.
            Assert.Equal(0.75f, effect.GetFloat("_Alpha"));
            Assert.Equal(64, effect.GetFloat("_Speed"));
            Assert.Equal(1, effect.GetFloat("_Intensity"));
            icon.SetActive(false);
            // Disabling puts back the image's material from before the effect.
            Assert.Same(original, image.material);

            Assert.Equal(10, Tools.RoundUp(7.2f, 5));
            Assert.Equal(3.14f, Tools.Round(3.14159f, 2));
            // 7.2 rounds up to the next multiple of 5, which is 10. 15 is half way from 10 to 20,
            // and the result is half way from 0 to 100, which is 50.
            Assert.Equal(50, Tools.LerpABCD(0, 100, 10, 20, 15));
        }
    }
}
