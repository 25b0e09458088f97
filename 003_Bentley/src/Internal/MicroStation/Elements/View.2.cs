/*
 * Exposes a view element's origin, delta and rotation as read-write properties. Each getter
 * creates a default value, passes it by reference to the matching Get call and returns it. Each
 * setter passes the assigned value by reference to the matching Set call. Dispose ends the
 * object's lifetime explicitly.
 */
using System;

using Bentley.Geometry;
using Bentley.Geometry.Algorithms;
using Bentley.Ustn.Textlib;
using Bentley.Ustn.Scanlib;
using Bentley.Ustn.LinkManager;
using Bentley.Ustn.UI;
using Bentley.Ustn.Dlogids;
using Bentley.Ustn.ElementTypes;
using Bentley.Ustn.Elements;
using Bentley.Ustn.Filelib;
using Bentley.Ustn.Graphics;
using Bentley.Ustn.MessageCenter;
using Bentley.Ustn.Settings;
using Bentley.Ustn.StyleManager;
using Bentley.Ustn.Attributes;
using Bentley.Ustn.VBAInterfaces;
using Bentley.Ustn.Privates;
using Bentley.Ustn;
using Bentley.Internal.ECL;
using Bentley.Internal.MicroStation.Logging;

namespace Bentley.Internal.MicroStation.Elements
{
/// <summary>
/// 
/// <para>Represents a view element.</para>
/// 
/// </summary>
/// <seealso cref="Element"/>
public partial class View : ComplexElement
{
    /// <summary>
    /// Hands the element handle and parent straight to the base class; View keeps no state of its
    /// own here.
    /// </summary>
    internal unsafe View(Bentley.Ustn.Element.ElemHandle* el, object parent)
    :
    base(el, parent)
    {
    }
    
    /// <summary>
    /// 
    /// <para>The <see cref="DPoint3d"/> origin of the view.</para>
    /// 
    /// </summary>
    public DPoint3d Origin
    {
        get
        {
            // Starts from a default-constructed point so the result is defined before GetOrigin
            // fills it.
            DPoint3d org = new DPoint3d();
            GetOrigin(ref org);
            return org;
        }
        set
        {
            SetOrigin(ref value);
        }
    }

    /// <summary>
    /// 
    /// <para>The <see cref="DPoint3d"/> delta of the view.</para>
    /// 
    /// </summary>
    public DPoint3d Delta
    {
        get
        {
            DPoint3d dist = new DPoint3d();
            GetDelta(ref dist);
            return dist;
        }
        set
        {
            SetDelta(ref value);
        }
    }

    /// <summary>
    /// 
    /// <para>The <see cref="DMatrix3d"/> rotation of the view.</para>
    /// 
    /// </summary>
    public DMatrix3d Rotation
    {
        get
        {
            DMatrix3d rotation = new DMatrix3d();
            GetRotation(ref rotation);
            return rotation;
        }
        set
        {
            SetRotation(ref value);
        }
    }

    #region IDisposable Members

    new public void Dispose()
    {
        // Finalization is suppressed before Destroy runs, so it stays suppressed even if Destroy
        // throws.
        GC.SuppressFinalize(this);
        Destroy();
    }
    #endregion
}

} // namespace Bentley.Internal.MicroStation.Elements
