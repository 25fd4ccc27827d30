/*
 * Narrows a selector's result list to Text components by font and font style. CullResult runs four
 * passes in order. First it removes each result whose font is in exceptFonts. Then, if expectFonts
 * is non-empty, it keeps only results whose font is in it. The same two passes follow for font
 * styles. Each pass removes in place and steps the index back, so the item shifted into the freed
 * slot is still checked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ExtensityMethodLibrary;
public class SelectorTextCondition : SelectorCondition {
	

	public List<Font> exceptFonts = new List<Font>();
	public List<Font> expectFonts = new List<Font>();
	public List<FontStyle> exceptFontsStyle = new List<FontStyle>();
	public List<FontStyle> expectFontsStyle = new List<FontStyle>();
	public override void Reset() {
		base.Reset();
		// Runs after base.Reset, which must leave targetSelector set, since it is dereferenced
		// here without a null check.
		targetSelector.targetTypeName = "Text";
	}

	[ContextMenu("Cull Result")]
	override public void CullResult() {
		if(targetSelector == null) {
			return;
		}

		ExtensityMethod.ClearNullItem<Component>(ref targetSelector.results);
		// Except lists apply before expect lists, so a font listed in both is removed by this
		// pass.
		for(int i = 0;i < exceptFonts.Count; i ++) {
			CullObjectByExceptFont(exceptFonts[i]);
		}
		if(expectFonts.Count > 0) {
			CullObjectByExpectFont(expectFonts);
		}

		for(int i = 0;i < exceptFontsStyle.Count; i ++) {
			CullObjectByExceptFontStyle(exceptFontsStyle[i]);
		}

		if(expectFontsStyle.Count > 0) {
			CullObjectByExpectFontStyle(expectFontsStyle);
		}
	}

	void CullObjectByExceptFont(Font exceptFont) {
		for(int i = 0; i < targetSelector.results.Count; i ++) {
				// The result of the as-cast is read without a check, so this pass needs every
				// remaining result to be a non-null Text.
				if((targetSelector.results[i] as Text).font == exceptFont) {
					targetSelector.results.RemoveAt(i);
					i --;
				}

			}
	}
	void CullObjectByExpectFont(List<Font> expectFontList) {
		for(int i = 0; i < targetSelector.results.Count; i ++) {
			Text textComp = (targetSelector.results[i] as Text);
			bool noMatch = true;
			for(int j = 0;j < expectFontList.Count; j ++) {
				if(textComp.font == expectFontList[j]) {
					noMatch = false;
					break;
				}
			}

			if(noMatch) {
				targetSelector.results.RemoveAt(i);
				i --;
			}

		}
	}

	void CullObjectByExceptFontStyle(FontStyle exceptFontStyle) {
		for(int i = 0; i < targetSelector.results.Count; i ++) {
				if((targetSelector.results[i] as Text).fontStyle == exceptFontStyle) {
					targetSelector.results.RemoveAt(i);
					i --;
				}

			}
	}

	void CullObjectByExpectFontStyle(List<FontStyle> expectFontStyleList) {
		for(int i = 0; i < targetSelector.results.Count; i ++) {
			// Unlike the other passes, this one skips null or non-Text results and leaves them in
			// the list.
			if(targetSelector.results[i] != null && targetSelector.results[i] is Text) {
				Text textComp = (targetSelector.results[i] as Text);
				bool noMatch = true;
				for(int j = 0;j < expectFontStyleList.Count; j ++) {
					if(textComp.fontStyle == expectFontStyleList[j]) {
						noMatch = false;
						break;
					}
				}

				if(noMatch) {
					targetSelector.results.RemoveAt(i);
					i --;
				}
			}
			
		}
	}
}
