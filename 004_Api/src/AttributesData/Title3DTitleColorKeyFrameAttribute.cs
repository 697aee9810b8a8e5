/*
 * Keeps a list of colour keyframes in step with a render target's per-face luster, surface colour
 * and specular colour animations. The engine animations use normalized time (seconds divided by
 * duration), while KeyframeList holds seconds, so every call converts between the two: 2 s in a 10
 * s title is engine time 0.2. Keyframes are read from the engine into the list on load and written
 * to the engine when added. They are moved or removed in the engine when a list entry's Time or
 * IsVisible changes, with engine keyframes matched by time within MinDoubleGab.
 */
using Title3DAdapter;
using System;
using System.Linq;
using System.Windows;

namespace Api.AttributesData
{
    public class Title3DTitleColorKeyFrameAttribute : Title3DTitleBaseKeyFrameAttribute
    {
        /// <summary>
        /// The base constructor already calls LoadKeyFrames, so the list is filled from the render
        /// target's existing animations before this body runs.
        /// </summary>
        public Title3DTitleColorKeyFrameAttribute(Title3DRenderTarget tTitle3DRenderTarget, double duration) : base(tTitle3DRenderTarget, duration) 
        {
        }

        public override string AttributeName
        {
            get
            {
                return (Application.Current.Resources["Skin_Color_String"] as string);
            }
        }

        public override void AddKeyframe(double time, object value, double duration)
        {
            // A ColorAttributeData value writes engine keyframes and records a list entry. A null
            // value only records the engine's current values, and any other type is ignored.
            if (value is ColorAttributeData)
            {
                ColorAttributeData colorAttribute = (ColorAttributeData)value;
                // Only faces in SelectedColorFaces are written, and NaN slots are skipped, so a
                // face without a value keeps whatever the engine already has at that time.
                if (colorAttribute.SpecularLusters.Count > 0)
                {
                    foreach (ColorFaceType faceIndex in colorAttribute.SelectedColorFaces)
                    {
                        if (!colorAttribute.SpecularLusters[(int)faceIndex].Equals(double.NaN))
                        {
                            // CreateKeyframe takes normalized time; for example, time 3 with
                            // duration 12 creates the engine keyframe at 0.25. A non-zero duration
                            // is assumed.
                            Title3DRenderTarget.GetLuster((int)faceIndex).CreateKeyframe(time / duration).SetDouble(colorAttribute.SpecularLusters[(int)faceIndex]);
                        }                       
                    }
                }
                if (colorAttribute.SpecularColors.Count > 0)
                {
                    foreach (ColorFaceType faceIndex in colorAttribute.SelectedColorFaces)
                    {
                        DoubleThreeValue doubleValue3 = colorAttribute.SpecularColors[(int)faceIndex];
                        // Only value1 is tested, so a colour counts as absent when its first
                        // component is NaN.
                        if (!doubleValue3.value1.Equals(double.NaN))
                        {
                            Title3DRenderTarget.GetSpecularColor((int)faceIndex).CreateKeyframe(time / duration).SetDouble3(colorAttribute.SpecularColors[(int)faceIndex].value1,
                                colorAttribute.SpecularColors[(int)faceIndex].value2, colorAttribute.SpecularColors[(int)faceIndex].value3);
                        }
                    }
                }
                if (colorAttribute.SurfaceColors.Count > 0)
                {
                    foreach (ColorFaceType faceIndex in colorAttribute.SelectedColorFaces)
                    {
                        DoubleThreeValue doubleValue3 = colorAttribute.SurfaceColors[(int)faceIndex];
                        if (!doubleValue3.value1.Equals(double.NaN))
                        {
                            Title3DRenderTarget.GetColor((int)faceIndex).CreateKeyframe(time / duration).SetDouble3(colorAttribute.SurfaceColors[(int)faceIndex].value1,
                                colorAttribute.SurfaceColors[(int)faceIndex].value2, colorAttribute.SurfaceColors[(int)faceIndex].value3);
                        }
                    }
                }
                // The entry holds this same ColorAttributeData object, not a copy. Later changes
                // to it also change what EnableDisableKeyframe writes back.
                KeyframeList.Add(CreateKeyframe(time, colorAttribute, duration));
            }
            else if (value == null)
            {
                // Interpolate receives normalized time here, which RetrieveColorData passes to the
                // engine. No engine keyframe is created, only a list entry holding the sampled
                // values.
                KeyframeList.Add(CreateKeyframe(time, Interpolate(time / duration), duration));
            }
        }

        /// <summary>
        /// Expects normalized time, not seconds, because the value goes straight to the engine
        /// animations.
        /// </summary>
        public override object Interpolate(double time)
        {
            return RetrieveColorData(time);
        }

        protected override void LoadKeyFrames(Title3DRenderTarget title3DRenderTarget, double duration)
        {
            // This is called from the base constructor and from UpdateKeyframe after the list is
            // cleared, so the list is rebuilt from the engine each time.
            LoadKeyframeList(title3DRenderTarget, duration);
        }

        /// <summary>
        /// Runs when a list entry's Time changes. PreTime holds the old seconds, so in each of the
        /// three channels of every face the engine keyframe at PreTime/Duration moves to
        /// Time/Duration. Moving an entry from 2 s to 3 s in a 10 s title moves engine keyframes
        /// from 0.2 to 0.3.
        /// </summary>
        protected override void MoveKeyframe(KeyFrameValue keyframeValue)
        {
            int count = Title3DRenderTarget.GetFaceCount();
            for (int faceIndex = 0; faceIndex < count; faceIndex++)
            {
                //Luster
                AnimateDoubleValue lusterAnimation = Title3DRenderTarget.GetLuster(faceIndex);
                for (int i = 0, keyframecount = lusterAnimation.GetKeyframeCount(); i < keyframecount; i++)
                {
                    // The tolerance absorbs rounding in the seconds-to-normalized conversion. The
                    // break stops at the first match, so at most one keyframe per channel per face
                    // moves.
                    if (Math.Abs(lusterAnimation.GetKeyframe((uint)i).Time - keyframeValue.PreTime / keyframeValue.Duration) < MinDoubleGab)
                    {
                        lusterAnimation.MoveKeyframe(lusterAnimation.GetKeyframe((uint)i), keyframeValue.Time / keyframeValue.Duration);
                        break;
                    }
                }
                //surface color
                AnimateDouble3Value doubleThreeAnimation = Title3DRenderTarget.GetColor(faceIndex);
                for (int i = 0, keyframecount = doubleThreeAnimation.GetKeyframeCount(); i < keyframecount; i++)
                {
                    if (Math.Abs(doubleThreeAnimation.GetKeyframe((uint)i).Time - keyframeValue.PreTime / keyframeValue.Duration) < MinDoubleGab)
                    {
                        doubleThreeAnimation.MoveKeyframe(doubleThreeAnimation.GetKeyframe((uint)i), keyframeValue.Time / keyframeValue.Duration);
                        break;
                    }
                }
                //specular Color
                AnimateDouble3Value doubleThreeAnimation2 = Title3DRenderTarget.GetSpecularColor(faceIndex);
                for (int i = 0, keyframecount = doubleThreeAnimation2.GetKeyframeCount(); i < keyframecount; i++)
                {
                    if (Math.Abs(doubleThreeAnimation2.GetKeyframe((uint)i).Time - keyframeValue.PreTime / keyframeValue.Duration) < MinDoubleGab)
                    {
                        doubleThreeAnimation2.MoveKeyframe(doubleThreeAnimation2.GetKeyframe((uint)i), keyframeValue.Time / keyframeValue.Duration);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs when a list entry's IsVisible changes. Showing the entry recreates engine keyframes
        /// from its stored values, and hiding it removes the engine keyframes at its time.
        /// </summary>
        protected override void EnableDisableKeyframe(KeyFrameValue keyframeValue)
        {
            if (keyframeValue.IsVisible)
            {
                // Re-enabling writes the stored values of every face back into the engine.
                ColorAttributeData colorAttribute = (ColorAttributeData)keyframeValue.Value;   
                // Unlike AddKeyframe, this loops over the engine's face count rather than
                // SelectedColorFaces, so each list must hold at least that many slots. NaN slots
                // are still skipped.
                if (colorAttribute.SpecularLusters.Count > 0)
                {
                    for (int i = 0; i < Title3DRenderTarget.GetFaceCount(); i++)
                    {
                        double value = colorAttribute.SpecularLusters[i];
                        if (!value.Equals(double.NaN))
                        {
                            // The engine position is computed from the entry's current seconds, so
                            // an entry that was moved is restored at its new time.
                            Title3DRenderTarget.GetLuster(i).CreateKeyframe(keyframeValue.Time / keyframeValue.Duration).SetDouble(colorAttribute.SpecularLusters[i]);
                        }
                    }
                }
                if (colorAttribute.SpecularColors.Count > 0)
                {
                    for (int faceIndex = 0; faceIndex < Title3DRenderTarget.GetFaceCount(); faceIndex++)
                    {
                        DoubleThreeValue doubleValue3 = colorAttribute.SpecularColors[faceIndex];
                        if (!doubleValue3.value1.Equals(double.NaN))
                        {
                            Title3DRenderTarget.GetSpecularColor(faceIndex).CreateKeyframe(keyframeValue.Time / keyframeValue.Duration).SetDouble3(
                            colorAttribute.SpecularColors[faceIndex].value1,
                            colorAttribute.SpecularColors[faceIndex].value2, 
                            colorAttribute.SpecularColors[faceIndex].value3);
                        }
                    }
                }
                if (colorAttribute.SurfaceColors.Count > 0)
                {
                    for (int faceIndex = 0; faceIndex < Title3DRenderTarget.GetFaceCount(); faceIndex++)
                    {
                        DoubleThreeValue doubleValue3 = colorAttribute.SurfaceColors[faceIndex];
                        if (!doubleValue3.value1.Equals(double.NaN))
                        {
                            Title3DRenderTarget.GetColor(faceIndex).CreateKeyframe(keyframeValue.Time / keyframeValue.Duration).SetDouble3(
                            colorAttribute.SurfaceColors[faceIndex].value1,
                            colorAttribute.SurfaceColors[faceIndex].value2,
                            colorAttribute.SurfaceColors[faceIndex].value3);
                        }
                    }
                }              
            }
            else
            {
                // Disabling removes, for each face, the first engine keyframe whose time lies
                // within MinDoubleGab of the normalized position, as in MoveKeyframe.
                int count = Title3DRenderTarget.GetFaceCount();
                for (int faceIndex = 0; faceIndex < count; faceIndex++)
                {
                    AnimateDoubleValue lusterAnimation = Title3DRenderTarget.GetLuster(faceIndex);
                    // Removal also uses the entry's current Time, so only engine keyframes within
                    // MinDoubleGab of that position are found.
                    for (int i = 0, keyframecount = lusterAnimation.GetKeyframeCount(); i < keyframecount; i++)
                    {
                        double time = lusterAnimation.GetKeyframe((uint)i).Time;
                         if (Math.Abs(time - keyframeValue.Time / keyframeValue.Duration) < MinDoubleGab)
                        {
                            lusterAnimation.RemoveKeyframe(lusterAnimation.GetKeyframe((uint)i));
                            break;
                        }
                    }

                    AnimateDouble3Value doubleThreeAnimation = Title3DRenderTarget.GetColor(faceIndex);
                    for (int i = 0, keyframecount = doubleThreeAnimation.GetKeyframeCount(); i < keyframecount; i++)
                    {
                        double time = doubleThreeAnimation.GetKeyframe((uint)i).Time;
                        if (Math.Abs(time - keyframeValue.Time / keyframeValue.Duration) < MinDoubleGab)
                        {
                            doubleThreeAnimation.RemoveKeyframe(doubleThreeAnimation.GetKeyframe((uint)i));
                            break;
                        }
                    }

                    AnimateDouble3Value doubleThreeAnimation2 = Title3DRenderTarget.GetSpecularColor(faceIndex);
                    for (int i = 0, keyframecount = doubleThreeAnimation2.GetKeyframeCount(); i < keyframecount; i++)
                    {
                        if (Math.Abs(doubleThreeAnimation2.GetKeyframe((uint)i).Time - keyframeValue.Time / keyframeValue.Duration) < MinDoubleGab)
                        {
                            doubleThreeAnimation2.RemoveKeyframe(doubleThreeAnimation2.GetKeyframe((uint)i));
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The three loaders merge into the same list. A keyframe whose seconds divided by duration
        /// lie within MinDoubleGab of an engine time receives that face's value; otherwise a new
        /// keyframe is created.
        /// </summary>
        protected override void LoadKeyframeList(object value, double duration)
        {
            // Order matters for merging. Luster entries are created first, then surface and
            // specular values fill those entries when times match and otherwise add entries of
            // their own.
            LoadLusterKeyFrameList(value as Title3DTitle, duration);
            LoadSurfaceColorKeyFrameList(value as Title3DTitle, duration);
            LoadSpecularColorKeyFrameList(value as Title3DTitle, duration);           
        }

        /// <summary>
        /// For each face, samples the luster at each engine keyframe's time and stores it in the
        /// list entry at that time, creating one when none exists. Example: with duration 8, luster
        /// keyframes at 0.25 on faces 0 and 3 give one entry at 2 s. Its SpecularLusters has slots
        /// 0 and 3 set and the rest NaN.
        /// </summary>
        private void LoadLusterKeyFrameList(Title3DTitle title3DTitle, double duration)
        {
            double luster = 0;
            int count = Title3DRenderTarget.GetFaceCount();
            for (int faceIndex = 0; faceIndex < count; faceIndex++)
            {
                AnimateDoubleValue lusterAnimation = Title3DRenderTarget.GetLuster(faceIndex);
                for (int i = 0, keyframecount = lusterAnimation.GetKeyframeCount(); i < keyframecount; i++)
                {
                    double time = lusterAnimation.GetKeyframe((uint)i).Time;
                    luster = lusterAnimation.Interpolate(time).GetDouble();
                    // A tolerance, since a round trip through time times duration divided by
                    // duration can miss the exact value.
                    if (KeyframeList.Any(keyframe => Math.Abs(keyframe.Time / duration - time) < MinDoubleGab))
                    {
                        ((ColorAttributeData)(KeyframeList.First(keyframe => Math.Abs(keyframe.Time / duration - time) < MinDoubleGab) as KeyFrameValue).Value).SpecularLusters[faceIndex] = luster;
                    }
                    else
                    {
                        ColorAttributeData colorAttribute = new ColorAttributeData();
                        colorAttribute.SpecularLusters[faceIndex] = luster;
                        // The list stores seconds, so the normalized engine time is scaled back:
                        // 0.25 with duration 8 becomes 2.
                        KeyframeList.Add(CreateKeyframe(time * duration, colorAttribute, duration));
                    }
                }
            }
        }

        private void LoadSurfaceColorKeyFrameList(Title3DTitle title3DTitle, double duration)
        {
            double x = 1;
            double y = 1;
            double z = 1;
            int count = Title3DRenderTarget.GetFaceCount();
            for (int faceIndex = 0; faceIndex < count; faceIndex++)
            {
                AnimateDouble3Value doubleThreeAnimation = Title3DRenderTarget.GetColor(faceIndex);
                for (int i = 0, keyframecount = doubleThreeAnimation.GetKeyframeCount(); i < keyframecount; i++)
                {
                    double time = doubleThreeAnimation.GetKeyframe((uint)i).Time;
                    doubleThreeAnimation.Interpolate(time).GetDouble3(ref x, ref y, ref z);
                    // A match compares each entry's seconds divided by duration with the engine
                    // time. An entry made by the luster loader at the same normalized time
                    // therefore receives this face's surface colour.
                    if (KeyframeList.Any(keyframe => Math.Abs(keyframe.Time / duration - time) < MinDoubleGab))
                    {
                        ((ColorAttributeData)(KeyframeList.First(keyframe => Math.Abs(keyframe.Time / duration - time) < MinDoubleGab) as KeyFrameValue).Value).SurfaceColors[faceIndex] = new DoubleThreeValue { value1 = x, value2 = y, value3 = z };
                    }
                    else
                    {
                        ColorAttributeData colorAttribute = new ColorAttributeData();
                        // A new entry carries only this face's surface colour. Its other faces and
                        // channels stay NaN, so showing it again writes only this value.
                        colorAttribute.SurfaceColors[faceIndex] = new DoubleThreeValue { value1 = x, value2 = y, value3 = z };
                        KeyframeList.Add(CreateKeyframe(time * duration, colorAttribute, duration));
                    }
                }
            }
        }
        
        private void LoadSpecularColorKeyFrameList(Title3DTitle title3DTitle, double duration)
        {
            double x = 1;
            double y = 1;
            double z = 1;
            int count = Title3DRenderTarget.GetFaceCount();
            for (int faceIndex = 0; faceIndex < count; faceIndex++)
            {
                AnimateDouble3Value specularColorAnimation = Title3DRenderTarget.GetSpecularColor(faceIndex);
                for (int i = 0, keyframecount = specularColorAnimation.GetKeyframeCount(); i < keyframecount; i++)
                {
                    double time = specularColorAnimation.GetKeyframe((uint)i).Time;
                    specularColorAnimation.Interpolate(time).GetDouble3(ref x, ref y, ref z);
                    if (KeyframeList.Any(keyframe => Math.Abs(keyframe.Time / duration - time) < MinDoubleGab))
                    {
                        ((ColorAttributeData)(KeyframeList.First(keyframe => Math.Abs(keyframe.Time / duration - time) < MinDoubleGab) as KeyFrameValue).Value).SpecularColors[faceIndex] = new DoubleThreeValue { value1 = x, value2 = y, value3 = z };
                    }
                    else
                    {
                        ColorAttributeData colorAttribute = new ColorAttributeData();
                        // As in the surface loader, a new entry carries only this one specular
                        // colour.
                        colorAttribute.SpecularColors[faceIndex] = new DoubleThreeValue { value1 = x, value2 = y, value3 = z };
                        KeyframeList.Add(CreateKeyframe(time * duration, colorAttribute, duration));
                    }
                }
            }
        }

        /// <summary>
        /// Builds a full snapshot at a normalized time. For each face, luster, surface colour and
        /// specular colour are interpolated when that channel has engine keyframes, and otherwise
        /// default to luster 0 and colour (1, 1, 1). Unlike entries made by the loaders, every face
        /// up to the engine's face count gets a non-NaN value.
        /// </summary>
        private ColorAttributeData RetrieveColorData(double time)
        {
            ColorAttributeData colorAttribute = new ColorAttributeData();
            // Assumes the engine reports at most six faces, the length of the lists a new
            // ColorAttributeData creates.
            int count = Title3DRenderTarget.GetFaceCount();
            for (int faceIndex = 0; faceIndex < count; faceIndex++)
            {
                double luster = 0;
                AnimateDoubleValue lusterAnimation = Title3DRenderTarget.GetLuster(faceIndex);
                // Sampling only when keyframes exist keeps the default for a face whose luster is
                // not animated.
                if (lusterAnimation.GetKeyframeCount() > 0)
                {
                    luster = lusterAnimation.Interpolate(time).GetDouble();
                }
                colorAttribute.SpecularLusters[faceIndex] = luster;

                double x = 1;
                double y = 1;
                double z = 1;
                AnimateDouble3Value doubleThreeAnimation = Title3DRenderTarget.GetColor(faceIndex);
                if (doubleThreeAnimation.GetKeyframeCount() > 0)
                {
                    doubleThreeAnimation.Interpolate(time).GetDouble3(ref x, ref y, ref z);
                }
                DoubleThreeValue surfaceColor = new DoubleThreeValue { value1 = x, value2 = y, value3 = z };
                colorAttribute.SurfaceColors[faceIndex] = surfaceColor;

                x = 1;
                y = 1;
                z = 1;
                AnimateDouble3Value doubleThreeAnimation2 = Title3DRenderTarget.GetSpecularColor(faceIndex);
                if (doubleThreeAnimation2.GetKeyframeCount() > 0)
                {
                    doubleThreeAnimation2.Interpolate(time).GetDouble3(ref x, ref y, ref z);
                }
                DoubleThreeValue specularColor = new DoubleThreeValue { value1 = x, value2 = y, value3 = z };
                colorAttribute.SpecularColors[faceIndex] = specularColor;
            }
            return colorAttribute;
        }
    }
    
}
