// The start: does the engine's part for the game's scripts. It makes the assets that a level names,
// builds the game's systems scene, loads a level from StreamingAssets, plays it for a few seconds,
// stops it, and prints what the game did.
using System;
using System.Collections.Generic;
using System.Linq;
using CS.AudioToolkit;
using CS.BridgeGameSDK;
using CS.Essentials.States;
using CS.GameSDK.ConsistentPhysics;
using CS.Serializer;
using GALDAVIA.Entities;
using GALDAVIA.Entities.Humanoid;
using GALDAVIA.Entities.Vehicle;
using GALDAVIA.Sound;
using GALDAVIA.StimulusSystem;
using UnityEngine;
using UnityEngine.UI;

// The assets: characters, states, buildable elements and the prefabs that the level names.
T Asset<T>(string name) where T : ScriptableObject
{
	// Each asset gets a name because the run reads names back: the allowed-elements line printed
	// at the end joins the element assets' names.
	T asset = ScriptableObject.CreateInstance<T>();
	asset.name = name;
	return asset;
}
Character Hero(string id, string nameKey)
{
	Character character = Asset<Character>(nameKey);
	Host.Set(character, "_id", id);
	Host.Set(character, "_nameKey", nameKey);
	return character;
}
GameObject Prefab(string name)
{
	var prefab = new GameObject(name);
	Host.MakePrefab(prefab);
	// The loader makes every scene object by Resources.Load of the file's prefab name, so each
	// prefab's name here has to match the name the level file gives.
	Host.AddResource(name, prefab);
	return prefab;
}
GameObject Child(GameObject parent, string name)
{
	var child = new GameObject(name);
	// Parenting matters twice: service lookup walks from an object up through its parents before
	// searching the scene, and the loader finds a component by its child path from the prefab
	// root, such as Body then Hull for the car.
	child.transform.SetParent(parent.transform);
	return child;
}
Character rook = Hero("1", "Character_Rook_Name"), vera = Hero("2", "Character_Vera_Name");
// All three states share the Simulation layer, so the state manager holds one of them at a time:
// setting build later replaces simulate and raises a change from simulate to build.
LayerState build = Asset<LayerState>("Build"), simulate = Asset<LayerState>("Simulate"), pause = Asset<LayerState>("Pause");
foreach (LayerState state in new[] { build, simulate, pause })
{
	Host.Set(state, "layer", "Simulation");
}
List<ConstructionElementConfig> elements = new[] { "Beam", "Road", "Rope" }.Select(Asset<ConstructionElementConfig>).ToList();

Host.Set(Prefab("Protagonist").AddComponent<PhysicsEntity_Protagonist>(), "character", rook);

GameObject zombie = Prefab("Zombie");
zombie.layer = LayerMask.NameToLayer("Zombie");
zombie.AddComponent<PhysicsEntity_AI_Zombie>();
zombie.AddComponent<StimulusAgent>();
zombie.AddComponent<HumanoidSound>();
zombie.AddComponent<Collider2D>();

GameObject car = Prefab("Car");
Rigidbody2D body = Child(car, "Body").AddComponent<Rigidbody2D>();
body.velocity = new Vector2(8f, 0f);
body.gravityScale = 0f;
GameObject hull = Child(body.gameObject, "Hull");
hull.AddComponent<VehicleDamageZone>();
hull.AddComponent<Collider2D>();
Vehicle vehicle = car.AddComponent<Vehicle>();
Host.Set(vehicle, "mainBody", body);
Host.Set(vehicle, "force", 1f);
Host.Set(vehicle, "speed", 8f);
VehicleSound vehicleSound = car.AddComponent<VehicleSound>();
Host.Set(vehicleSound, "startAudioItem", "EngineStart");
Host.Set(vehicleSound, "runningAudioItem", "EngineRunning");
// The collision reported at frame 90 carries a normal impulse of 3, above this threshold of 1.
Host.Set(vehicleSound, "humanoidImpactSounds", new List<ImpactSound.ThresholdAudioItem> { new ImpactSound.ThresholdAudioItem { impulseThreshold = 1f, audioItem = "BodyHit" } });

GameObject levelConfig = Prefab("LevelConfig");
levelConfig.AddComponent<LevelBadgeConfiguration>();
Host.Set(levelConfig.AddComponent<SetBuildableElementsOverrideOnSceneLoad>(), "constructionElementConfigs", elements);

// The game's systems scene, built inactive and then activated, as the engine loads a scene.
var systems = new GameObject("Systems");
// Unity does not wake components added to an inactive object, so every field set below is in place
// before any Awake starts its initialization coroutine.
systems.SetActive(false);
GameObject counters = Child(systems, "Counters");
PhysicsEntitiesCounter_Zombies zombies = counters.AddComponent<PhysicsEntitiesCounter_Zombies>();
counters.AddComponent<PhysicsEntitiesCounter_Enemies>();
counters.AddComponent<PhysicsEntitiesCounter_Enemies_And_Zombies>();
GameObject physics = Child(systems, "Physics");
StateManager states = physics.AddComponent<StateManager>();
PhysicsStepper stepper = physics.AddComponent<PhysicsStepper>();
Host.Set(stepper, "simulateState", simulate);
Host.Set(stepper, "pauseState", pause);
physics.AddComponent<PhysicsEntitiesRegistry>();
physics.AddComponent<JiggleHingeBarHandler>();
physics.AddComponent<TimerHandler>();
ZombieChaseSoundPlayer chaseSound = physics.AddComponent<ZombieChaseSoundPlayer>();
Host.Set(chaseSound, "minimumDelay", 1f);
Host.Set(chaseSound, "maximumDelay", 2f);
ConstructionElementsAvailabilityHandler availability = physics.AddComponent<ConstructionElementsAvailabilityHandler>();
Host.Set(Child(systems, "Characters").AddComponent<AllCharactersLookup>(), "characters", new List<Character> { rook, vera });
Child(systems, "SelectedCharacter").AddComponent<CharacterRootBinding>();
// Service lookup matches a component by its object's name, so this binding name, the
// SelectedCharacter child made just above and the name text's source name must agree.
Host.Set(Child(systems, "Registry").AddComponent<CharacterRegistry>(), "selectedCharacterBindingName", "SelectedCharacter");
GameObject nameText = Child(systems, "CharacterName");
// The Text goes on first because the name text writes into the Text on its own object each time
// its source changes.
Text text = nameText.AddComponent<Text>();
Host.Set(nameText.AddComponent<CharacterNameText>(), "sourceName", "SelectedCharacter");
systems.SetActive(true);

// The level, played for five seconds. The zombie's perception (not among the scripts) gives it the
// protagonist to chase; the engine reports the car hitting the zombie.
List<GameObject> level = CSSceneLoader.Load("Level1.scene", true);
// Only root objects come back, and an empty list when the file does not match its header; Single
// then throws, as it also does when two roots share a name.
GameObject Loaded(string name) => level.Single(o => o.name == name);
Loaded("Zombie").GetComponent<StimulusAgent>().StimuliTarget = Loaded("Rook").GetComponent<PhysicsEntity_Protagonist>();
// Immediate, so the layer's change from no state to simulate is raised now rather than at the
// state manager's next Update.
states.Set(simulate, true);
for (int frame = 0; frame < 300; frame++)
{
	Host.RunFrame();
	if (frame == 90)
	{
		// The car root and Body hold no collider, so GetComponentInChildren reaches the Hull's;
		// the contact sits at the zombie's position.
		Host.ReportCollision(Loaded("Car").transform.GetComponentInChildren<Collider2D>(), Loaded("Zombie").GetComponent<Collider2D>(),
			new ContactPoint2D { point = Loaded("Zombie").transform.position, normalImpulse = 3f });
	}
}
Console.WriteLine($"Selected character: {text.text}");
Console.WriteLine($"Zombies: {zombies.Count}, active: {zombies.ActiveCount}");
Console.WriteLine($"Stepper reached step {PhysicsStepper.Step}, time {PhysicsStepper.Time:0.00} s");
Console.WriteLine($"Sounds played: {string.Join(", ", AudioController.played.Select(a => a.item))}");
Console.WriteLine($"Badge budget threshold: {Loaded("Level").GetComponent<LevelBadgeConfiguration>().BadgeBudgetThreshold}");
Console.WriteLine($"Allowed elements: {string.Join(", ", availability.OverrideAvailability.Select(e => e.name))}");

// Read before the stop so the line below can show the chase sound's state on both sides of it.
ZombieChaseSoundPlayer.PlayerState chaseWhilePlaying = chaseSound.State;
// Replaces simulate on the shared layer at once, raising the change from simulate to build before
// the reads below.
states.Set(build, true);
PhysicsEntity_AI_Zombie restored = Loaded("Zombie").GetComponent<PhysicsEntity_AI_Zombie>();
Console.WriteLine($"After the stop: step {PhysicsStepper.Step}; zombie flipped {restored.Flipped}, active {restored.Active}; chase sound {chaseWhilePlaying} -> {chaseSound.State}");
Rigidbody2D carBody = Loaded("Car").transform.GetComponentInChildren<Rigidbody2D>();
Console.WriteLine($"Car body after the stop: at ({carBody.position.x:0.00}, {carBody.position.y:0.00}), velocity ({carBody.velocity.x:0.00}, {carBody.velocity.y:0.00})");
