/*
 * Event payload classes passed through EventManager. Each derives from GameEvent, and those with
 * data store their constructor arguments in public fields.
 */
using UnityEngine;

public class ScreenTouchEvent : GameEvent {
	public Vector3 tracePosition;
	public TouchPhase touchPhase;

	public ScreenTouchEvent(Vector3 position, TouchPhase phase) {
		tracePosition = position;
		touchPhase = phase;
	}
}

public class ExplosiveDragEvent : GameEvent {
	public Explosive explosive;
	public Vector3 tracePosition;

	public ExplosiveDragEvent(Explosive expl, Vector3 position) {
		explosive = expl;
		tracePosition = position;
	}
}

/// <summary>
/// The parameterless constructor gives a scale of 1, the value ExplosionEventRaiser relies on.
/// </summary>
public class ScreenShakeEvent : GameEvent {
	public float scale;
	
	public ScreenShakeEvent() {
		scale = 1.0f;
	}
	
	public ScreenShakeEvent(float scale) {
		this.scale = scale;
	}
}

public class ScreenFlashEvent : GameEvent {
	public Color color;
	
	public ScreenFlashEvent(Color color) {
		this.color = color;
	}
}

/// <summary>
/// damage is a float, so integer damage such as BulletsNPC's converts on construction.
/// </summary>
public class PlayerHitEvent : GameEvent {
	public float damage;
	
	public PlayerHitEvent(float damage) {
		this.damage = damage;
	}
}

public class ShowInfoBannerEvent : GameEvent {
	public InfoBanner banner;
	
	public ShowInfoBannerEvent(InfoBanner banner) {
		this.banner = banner;
	}
}

public class ShowItemInfoEvent : GameEvent {
	public Item item;
		
	public ShowItemInfoEvent(Item item) {
		this.item = item;
	}
}

public class ItemSelectedEvent : GameEvent {
	public Item item;

	public ItemSelectedEvent(Item item) {
		this.item = item;
	}
}

public class ItemArmedEvent : GameEvent {
	public Item item;
	
	public ItemArmedEvent(Item item) {
		this.item = item;
	}
}

/// <summary>
/// Carries no data; the event type itself is the signal.
/// </summary>
public class LevelStartEvent : GameEvent {
}

public class LevelEndEvent : GameEvent {
}

public class LevelCompletedEvent : GameEvent {
	public bool victory;

	public LevelCompletedEvent(bool victory) {
		this.victory = victory;
	}
}

public class TextFadeUpEvent : GameEvent {
	public string text;
	public Vector3 position;

	/// <summary>
	/// The two-argument constructor leaves overrideTextProps false, with size 0 and the default
	/// color; the four-argument one sets it true along with size and color.
	/// </summary>
	public bool overrideTextProps;
	public int size;
	public Color color;

	public TextFadeUpEvent(string text, Vector3 position) {
		this.text = text;
		this.position = position;
	}

	public TextFadeUpEvent(string text, Vector3 position, int size, Color color) {
		this.text = text;
		this.position = position;

		this.overrideTextProps = true;
		this.size = size;
		this.color = color;
	}
}

public class LevelRechedEvent : GameEvent {
	public int level;
	public int episode;

	/// <summary>
	/// Parameters come as episode then level, the reverse of the field order, so callers must pass
	/// them in that order.
	/// </summary>
	public LevelRechedEvent(int episode, int level) {
		this.episode = episode;
		this.level = level;
	}
}

public class ReportAchievementEvent : GameEvent {
	public AchievementData data;

	public ReportAchievementEvent(AchievementData data) {
		this.data = data;
	}
}


/// <summary>
/// MonsterKillEventListener counts Dying states up and Dead states down.
/// </summary>
public class MonsterKilledEvent : GameEvent {
	public MonsterKilledState state;

	public MonsterKilledEvent(MonsterKilledState state) {
		this.state = state;
	}
}

public class WaveClearedEvent : GameEvent {
}
