/*
 * Renders every multi-frame unit animation into per-category PNG frame sequences on the desktop,
 * then runs an external process in each category folder. Export first builds one list for every
 * Category, filling HitWeak, DestroyedWeak and DestroyedStrong from the Deploy, Climb and Sleep
 * frames of each unit's first animation set, and Ability from each ability's first icon array. For
 * each category and each frame index up to its longest animation, it draws all of that category's
 * animations in a grid on one shared canvas and saves the canvas as a PNG. After a category's last
 * frame it starts the process and waits for it to exit before moving on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

public static class AnimationExporter
{
	public static void Export()
	{
		// Every enum value gets an empty list up front, so the indexing below never meets a
		// missing key.
		Dictionary<AnimationExporter.Category, List<AnimationExporter.Animation>> dictionary = new Dictionary<AnimationExporter.Category, List<AnimationExporter.Animation>>();
		foreach (object value in Enum.GetValues(typeof(AnimationExporter.Category)))
		{
			AnimationExporter.Category key = (AnimationExporter.Category)value;
			dictionary[key] = new List<AnimationExporter.Animation>();
		}
		foreach (UnitType unitType in UnitTypes.AllUnitTypes())
		{
			UnitTypeDefinition unitTypeDefinition = UnitTypes.GetDefinition(unitType);
			UnitAnimationSet unitAnimationSet = unitTypeDefinition.Animations[0];
			// Falls back to FallbackName when ShortName has no value.
			string displayNameUpper = unitTypeDefinition.ShortName.GetValueOrDefault(unitTypeDefinition.FallbackName);
			// Single-frame sequences are skipped; only sequences of two or more frames are
			// exported.
			if (unitAnimationSet.Deploy.Length > 1)
			{
				dictionary[AnimationExporter.Category.HitWeak].Add(new AnimationExporter.Animation
				{
					UnitName = displayNameUpper,
					Frames = unitAnimationSet.Deploy
				});
			}
			if (unitAnimationSet.Climb.Length > 1)
			{
				dictionary[AnimationExporter.Category.DestroyedWeak].Add(new AnimationExporter.Animation
				{
					UnitName = displayNameUpper,
					Frames = unitAnimationSet.Climb
				});
			}
			if (unitAnimationSet.Sleep.Length > 1)
			{
				dictionary[AnimationExporter.Category.DestroyedStrong].Add(new AnimationExporter.Animation
				{
					UnitName = displayNameUpper,
					Frames = unitAnimationSet.Sleep
				});
			}
			foreach (UnitAbility unitAbility in unitTypeDefinition.Abilities)
			{
				// Only Icons[0] is checked and exported for each ability.
				if (unitAbility.Icons[0].Length > 1)
				{
					dictionary[AnimationExporter.Category.Ability].Add(new AnimationExporter.Animation
					{
						UnitName = displayNameUpper,
						AbilityName = unitAbility.DisplayName,
						Frames = unitAbility.Icons[0]
					});
				}
			}
		}
		// One canvas of fixed size is reused for every frame of every category.
		CachedCanvas canvas = new CachedCanvas(new Index2(3356, 1888), false, false);
		foreach (object categoryValue in Enum.GetValues(typeof(AnimationExporter.Category)))
		{
			AnimationExporter.Category cat = (AnimationExporter.Category)categoryValue;
			// Max needs at least one animation in the category, since an empty list makes it
			// throw. A category whose longest animation has 6 frames yields files for frame
			// indices 0 to 5.
			for (int frameCount = (from entry in dictionary[cat]
			select entry.Frames.Length).Max(), frameIndex = 0; frameIndex < frameCount; frameIndex++)
			{
				using (SpriteBatch.SaveState())
				{
					SpriteBatch.SetTarget(canvas.RenderWithClear(Color.MediumGray));
					for (int animationIndex = 0; animationIndex < dictionary[cat].Count; animationIndex++)
					{
						AnimationExporter.Animation animation = dictionary[cat][animationIndex];
						// Animations shorter than frameCount show their first frame for the
						// remaining indices, so every cell stays filled.
						int frame = (frameIndex < animation.Frames.Length) ? frameIndex : 0;
						Texture texture = animation.Frames[frame];
						// Cells are 220 wide and 225 tall, 15 per row, shifted by (-380, -360);
						// index 16 is column 1, row 1, at (-160, -135).
						Vector2 position = new Vector2(220 * (animationIndex % 15) - 380, 225 * (animationIndex / 15) - 360);
						SpriteBatch.DrawTextureAt(animation.Frames[frame], position + texture.DrawingOrigin);
						// The unit name is drawn 30 units below the ability name at the same
						// horizontal offset; both are centred.
						TextDrawingOptions textDrawingOptions = SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(animation.UnitName), position + new Vector2(512f, 412f), GameAccessors.GetFontSet().Font14, Color.White);
						textDrawingOptions = textDrawingOptions.AlignedCenter();
						textDrawingOptions.Draw();
						textDrawingOptions = SpriteBatch.CreateTextOptionsAt(animation.AbilityName, position + new Vector2(512f, 382f), GameAccessors.GetFontSet().Font13, Color.White);
						textDrawingOptions = textDrawingOptions.AlignedCenter();
						textDrawingOptions.Draw();
					}
				}
				// Flushing after SaveState is restored sends the queued draws to the canvas before
				// its pixels are read.
				SpriteBatch.Flush();
				string fileName = string.Format(ResourceStrings.DecodeString(604557540), new object[]
				{
					frameIndex
				});
				// The path is Desktop, then a decoded folder name, then the category name, then
				// the per-frame file name.
				string filePath = Path.Combine(new string[]
				{
					Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
					ResourceStrings.DecodeString(604557553),
					cat.ToString(),
					fileName
				});
				// Creates the category folder when it is missing and does nothing when it exists.
				Directory.CreateDirectory(Path.GetDirectoryName(filePath));
				PixelImage image = RenderBridge.ReadTexturePixels(canvas.TakeTarget(true).Texture);
				// Rows are flipped only when RenderBridge reports the alt backend.
				if (RenderBridge.UsesAltBackend())
				{
					image.FlipVertical();
				}
				image.SavePng(filePath);
			}
			// The process gets decoded program and argument strings, runs in the category folder,
			// and blocks the export until it exits.
			Process.Start(new ProcessStartInfo
			{
				FileName = ResourceStrings.DecodeString(604557521),
				Arguments = string.Format(ResourceStrings.DecodeString(604557508), new object[]
				{
					cat.ToString()
				}),
				WorkingDirectory = Path.Combine(new string[]
				{
					Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
					ResourceStrings.DecodeString(604557553),
					cat.ToString()
				})
			}).WaitForExit();
		}
	}

	private enum Category
	{
		HitWeak,
		DestroyedWeak,
		DestroyedStrong,
		Ability
	}

	private sealed class Animation
	{
		public string UnitName = string.Empty;

		public string AbilityName = string.Empty;

		public Texture[] Frames = new Texture[0];
	}
}
