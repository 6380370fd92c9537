using Assets.game.model;
using Assets.game.model.levels;
using DraneTro.Config;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.game.logic.levelsRepo {
/// <summary>
/// Chapters and their levels from the config list "chapters", in play order.
/// </summary>
public class LevelsRepo {
	private readonly ChapterDef[] m_chapters;

	public LevelsRepo(IConfig config) {
		m_chapters = JsonDefs.Read<ChapterDef[]>(config.GetRawNode("chapters"));
	}

	public ChapterDef[] GetChapters() => m_chapters;

	public ChapterDef GetChapter(LevelDef level) {
		var chapter = m_chapters.FirstOrDefault(c => c.levels.Any(l => l.key == level.key));
		if (chapter == null) {
			throw new KeyNotFoundException("No chapter holds level " + level.key);
		}
		return chapter;
	}

	/// <summary>
	/// The level after this one in its chapter, or null for the chapter's last level.
	/// </summary>
	public LevelDef GetNextLevelInChapter(LevelDef level) {
		var levels = GetChapter(level).levels;
		var index = Array.FindIndex(levels, l => l.key == level.key);
		return index + 1 < levels.Length ? levels[index + 1] : null;
	}

	/// <summary>
	/// The chapter before this one, or null for the first.
	/// </summary>
	public ChapterDef GetPrevChapter(ChapterDef chapter) {
		var index = Array.IndexOf(m_chapters, chapter);
		return index > 0 ? m_chapters[index - 1] : null;
	}

	public IEnumerable<ChapterDef> GetPrevChapters(ChapterDef chapter) {
		return m_chapters.Take(Array.IndexOf(m_chapters, chapter));
	}
}
}
