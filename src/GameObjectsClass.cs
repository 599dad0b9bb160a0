using System;
using System.Linq;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics.Factories;

namespace ValmeRa
{
    /// <summary>
    /// A game object backed by a Farseer body and geom. Its shape is chosen by the type string:
    /// "vector", "rectangle" or "circle", compared case-insensitively.
    /// </summary>
    public class GameObjectsClass
    {
        public string type;
        public Vector2 size;
        public Vector2 center;
        public Body body;
        public Geom Col;
        public bool inizalized;
        public int imgid;
        public bool Selected;
        #region Moveing Platform
        Game1 parent;
        public bool _IsMovingPlatform = false;
        public Vector2 _StartPos;  
        public Vector2 _EndPos; 
        bool _IsWaiting = true;    
        const float _DelayTime = 1000.0f;         
        float _WaitingTimer = 0.0f;    
        Vector2 _MoveSpeed;   
        bool _MoveingRight = true;
        #endregion
        #region Level Editor features
        public int HitPoints = 3;
        #endregion
        public GameObjectsClass()
        {

        }
        public GameObjectsClass(Vector2 Pos, int mass, float inRotation, bool IsStatic, Texture2D sprite, bool on, int inimgid, string gtype, Game1 theparent)
        {
            // Must be set before the Create calls, which read parent.physicsSimulator.
            parent = theparent;
            type = gtype;
            if (gtype.ToLower() == "vector") { CreateVectorObj(Pos, mass, inRotation, IsStatic, sprite, on); }
            if (gtype.ToLower() == "rectangle") { CreateRectangleObj(Pos, mass, inRotation, IsStatic, sprite, on); }
            if (gtype.ToLower() == "circle") { CreateCircleObj(Pos, mass, inRotation, IsStatic, sprite, on); }
            // An unrecognised gtype creates no geom, so Col is still null here and this line
            // throws.
            Col.OnCollision += new CollisionEventHandler(ObjectColEvent);
            imgid = inimgid;
            // ObjectColEvent and other handlers compare these tags as strings.
            if (IsStatic == true) { Col.Tag = "platform"; }
            else { Col.Tag = "object"; }
            // The object sits in Cat5 and collides with every category except Cat3.
            Col.CollisionCategories = CollisionCategory.Cat5;
            Col.CollidesWith = CollisionCategory.All & ~CollisionCategory.Cat3;
        }
        #region creates differnt objects------------------------------------------------
        /// <summary>
        /// Creates an object from a string type
        /// </summary>
        /// <param name="Pos">Position</param>
        /// <param name="mass">mass</param>
        /// <param name="inRotation">rotation</param>
        /// <param name="IsStatic">static</param>
        /// <param name="sprite">sprite</param>
        /// <param name="on">enabled</param>
        /// <param name="inimgid">image id</param>
        /// <param name="gtype">type</param>
        public void CreateObj(Vector2 Pos, int mass, float inRotation, bool IsStatic, Texture2D sprite, bool on, int inimgid, string gtype)
        {
            type = gtype;
            if (gtype.ToLower() == "vector") { CreateVectorObj(Pos, mass, inRotation, IsStatic, sprite, on); }
            if (gtype.ToLower() == "rectangle") { CreateRectangleObj(Pos, mass, inRotation, IsStatic, sprite, on); }
            if (gtype.ToLower() == "circle") { CreateCircleObj(Pos, mass, inRotation, IsStatic, sprite, on); }
            // Only this path sets IsAutoIdle; the constructor leaves it unset.
            body.IsAutoIdle = true;
        }
        /// <summary>
        /// Creates a Circle obj
        /// </summary>
        /// <param name="Pos">Position</param>
        /// <param name="mass">mass</param>
        /// <param name="inRotation">rotation</param>
        /// <param name="IsStatic">static</param>
        /// <param name="sprite">sprite</param>
        /// <param name="on">enabled</param>
        public void CreateCircleObj(Vector2 Pos, int mass, float inRotation, bool IsStatic, Texture2D sprite, bool on)
        {
            inizalized = true;
            size = new Vector2(sprite.Width, sprite.Height);
            // Calculate the distance between the physicsBody's center of mass and the top-left corner of the polygon.
            // This is done because the physicsBody's location is where the center of mass is, and we want to create the polygon off of the top-left corner
            center = size / 2.0f;
            // Create Geometry
            body = BodyFactory.Instance.CreateCircleBody(parent.physicsSimulator, (sprite.Width / 2), mass);
            // The radius is half the sprite width and the height is ignored; a 64-pixel-wide
            // sprite gives radius 32. The outline uses 16 segments.
            Col = GeomFactory.Instance.CreateCircleGeom(parent.physicsSimulator, body, sprite.Width / 2, 16);
            body.Position = Pos;
            body.Enabled = on;
            body.IsStatic = IsStatic;
            body.Rotation = inRotation;
            Col.FrictionCoefficient = .2f;
            // Lower rotational drag than the rectangle and vector shapes (.1 against 1) lets
            // circles keep spinning longer.
            body.RotationalDragCoefficient = .1f;
        }
        /// <summary>
        /// Creates a Rectangle
        /// </summary>
        /// <param name="Pos">Position</param>
        /// <param name="mass">mass</param>
        /// <param name="inRotation">rotation</param>
        /// <param name="IsStatic">static</param>
        /// <param name="sprite">sprite</param>
        /// <param name="on">enabled</param>
        public void CreateRectangleObj(Vector2 Pos, int mass, float inRotation, bool IsStatic, Texture2D sprite, bool on)
        {
                inizalized = true;
                size = new Vector2(sprite.Width, sprite.Height);
                // Calculate the distance between the physicsBody's center of mass and the top-left corner of the polygon.
                // This is done because the physicsBody's location is where the center of mass is, and we want to create the polygon off of the top-left corner
                center = size / 2.0f;
                // Create Geometry
                body = BodyFactory.Instance.CreateRectangleBody(parent.physicsSimulator, sprite.Width, sprite.Height, mass);
                Col = GeomFactory.Instance.CreateRectangleGeom(parent.physicsSimulator, body, sprite.Width, sprite.Height, 0);
                body.Position = Pos;
                body.Enabled = on;
                body.IsStatic = IsStatic;
                body.Rotation = inRotation;
                Col.FrictionCoefficient = .2f;
                body.RotationalDragCoefficient = 1;
        }
        /// <summary>
        /// Creates a Vector Object with per pixle detection
        /// </summary>
        /// <param name="Pos">Position</param>
        /// <param name="mass">mass</param>
        /// <param name="inRotation">rotation</param>
        /// <param name="IsStatic">static</param>
        /// <param name="sprite">sprite</param>
        /// <param name="on">enabled</param>
        public void CreateVectorObj(Vector2 Pos, int mass, float inRotation, bool IsStatic, Texture2D sprite, bool on)
        {
            inizalized = true;
            // Collect the vertices from the texture
            size = new Vector2(sprite.Width, sprite.Height);
            // GetData needs exactly one uint per pixel, so the array is Width * Height long.
            uint[] data = new uint[sprite.Width * sprite.Height];
            sprite.GetData(data);
            // Create the list of vertices
            Vertices verts = Vertices.CreatePolygon(data, sprite.Width, sprite.Height);
            // Get the vertices subdivided
            verts.SubDivideEdges(40);
            // Calculate the distance between the physicsBody's center of mass and the top-left corner of the polygon.
            // This is done because the physicsBody's location is where the center of mass is, and we want to create the polygon off of the top-left corner
            center = verts.GetCentroid();
            body = BodyFactory.Instance.CreatePolygonBody(parent.physicsSimulator, verts, mass);
            Col = GeomFactory.Instance.CreatePolygonGeom(parent.physicsSimulator, body, verts, 0);
            body.Position = Pos;
            body.Enabled = on;
            body.IsStatic = IsStatic;
            body.Rotation = inRotation;
            body.RotationalDragCoefficient = 1;
        }
        #endregion
        #region update---------------------------------------------------------
        /// <summary>
        /// Updates the moveing properties of the objects and checks to see if they have reached their start or end points
        /// </summary>
        /// <param name="time">GameTimer</param>
        public void Update(ref GameTime time)//updates the moving property
        { 
            // Only static bodies move this way. Position is set directly each update, so no
            // velocity is given to bodies resting on it.
            if (_IsMovingPlatform && body.IsStatic)//moving code
            {
                if (_IsWaiting)
                {
                    // Elapsed milliseconds accumulate until the wait passes 1000 ms.
                    _WaitingTimer += (float)time.ElapsedGameTime.TotalMilliseconds;

                    if (_WaitingTimer > _DelayTime)
                    {
                        _WaitingTimer = 0.0f;
                        _IsWaiting = false;

                        // Each step is 1/140 of the span per update, not scaled by time. A span of
                        // (700, 0) moves 5 units per update, about 140 updates per leg.
                        _MoveSpeed = (_EndPos - _StartPos) / 140f;
                        
                        // The direction flips as each wait ends. Starting from true, the first leg
                        // runs with -_MoveSpeed, back along the span.
                        _MoveingRight = !_MoveingRight;
                    }
                }
                else
                {
                    _MoveSpeed = (_EndPos - _StartPos) / 140f;
                    


                    if (_MoveingRight) { body.Position += _MoveSpeed; }
                    else { body.Position -= _MoveSpeed; }

                    // Arrival means being within 50 units of the target on both axes. A step over
                    // 100 on an axis (a span over 14000) can pass through that window without
                    // stopping.
                    if (!_MoveingRight && MathHelper.Distance(body.Position.X, _StartPos.X) < 50f
                         && MathHelper.Distance(body.Position.Y, _StartPos.Y) < 50f)
                    {
                        _IsWaiting = true;
                    }
                    if (_MoveingRight && MathHelper.Distance(body.Position.X, _EndPos.X) < 50f
                         && MathHelper.Distance(body.Position.Y, _EndPos.Y) < 50f)
                    {
                        _IsWaiting = true;
                    }
                }
            }
        }
        #endregion                       
        /// <summary>
        /// Gets a rectangle for the object based on sprite and a specified position
        /// </summary>
        /// <param name="inpos">Position</param>
        /// <param name="sprite">sprite</param>
        /// <returns>retuns a rectangle for the object based on sprite and a specified position</returns>
        private Rectangle GetRect(Vector2 inpos,Texture2D sprite)
        {
            return new Rectangle((int)inpos.X, (int)inpos.Y, sprite.Width, sprite.Height);
        }
        /// <summary>
        /// this is where we check for specific collisions and makes the corect sounds for them
        /// </summary>
        public bool ObjectColEvent(Geom geom1, Geom geom2, ContactList list)
        {
            // Reacts only in game or level editor mode, and only when geom1's body is dynamic.
            if (parent.GameMode || parent.LevelEditorMode)
            {
                if (geom1.Body.IsStatic == false)
                {
                    // Only the first contact in the list is used, and the list is assumed
                    // non-empty.
                    Vector2 collPointVector = list[0].Normal;//finds collision angle
                    float CollideAngle = (float)(Math.Atan2(collPointVector.Y, collPointVector.X));
                    if (geom1 > geom2) { if (CollideAngle == MathHelper.TwoPi) { CollideAngle = 0; } else { CollideAngle *= -1; } }//chekcs rotation of object
                    // calculates the relevent speed based on rotation of collision angle
                    Vector2 RelevSpeed = new Vector2((float)(Math.Cos(CollideAngle) * geom1.Body.LinearVelocity.X), (float)Math.Sin(CollideAngle) * geom1.Body.LinearVelocity.Y);
                    #region just for display
                    if (Math.Abs(RelevSpeed.X) < .1f) { RelevSpeed.X = 0; }//if speed is less then .1 make it noting
                    if (Math.Abs(RelevSpeed.Y) < .1f) { RelevSpeed.Y = 0; }
                    #endregion
                    // A bullet hit costs one point at any impact speed. Starting from 3, the
                    // fourth hit takes HitPoints to -1 and disables the body.
                    if (geom2.Tag != null && geom2.Tag.ToString() == "bullet")
                    {
                        HitPoints--;
                        if (HitPoints < 0) { body.Enabled = false; }
                    }
                    // The -.15 test implies the -.05 one, so this needs penetration deeper than
                    // 0.15 and a scaled speed over 15.
                    if (list[0].Separation < -.05f && RelevSpeed.Length() > 15 && list[0].Separation < -.15f)//checks seperation along with speed of objects            
                    {                        
                        #region xna sound code
                        // The value from this line ends up as the first Play argument, scaled by
                        // EffectVolume / 10; a speed of 50 gives 0.5.
                        float xnapitch = geom1.Body.LinearVelocity.Length() / 100;
                        // Mass 30 gives 0.2, which is negated to -0.2 when passed to Play.
                        float xnapan = (geom1.Body.Mass / 100) - .1f;
                        if (xnapan < -1) { xnapan = -1; }//stops error messages
                        if (xnapan > 1) { xnapan = 1; }
                        float xnavolume = 1;
                        if (xnavolume < 0) { xnavolume = 0; }//stops error messages
                        if (xnavolume > 1) { xnavolume = 1; }
                        float xnabalance = 0f;
                        if (xnabalance < -1) { xnabalance = -1; }//stops error messages
                        if (xnabalance > 1) { xnabalance = 1; }
                        // With xnavolume fixed at 1, this caps the first Play factor at 1 for
                        // speeds over 100. For example, a speed of 150 gives 1.5, which becomes 1.
                        if (xnapitch * xnavolume > 1f) { xnapitch = 1f; xnavolume = 1f; }//stops error messages
                        #endregion
                        // The sound is picked by geom1's tag, and any collision with "player"
                        // stays silent.
                        if (geom2.Tag != null)
                        {
                            if (geom1.Tag.ToString() == "mettlebox" && geom2.Tag.ToString() != "player")
                            {
                                parent.Soundsystem.EffectSystem.MettleHit1.Play((xnapitch * xnavolume) * (parent.Soundsystem.EffectSystem.EffectVolume / 10), xnapan * -1, xnabalance);
                            }
                            else if (geom1.Tag.ToString() == "woodbox" && geom2.Tag.ToString() != "player")
                            {
                                parent.Soundsystem.EffectSystem.WoodHit1.Play((xnapitch * xnavolume) * (parent.Soundsystem.EffectSystem.EffectVolume / 10), xnapan * -1, xnabalance);
                            }
                            else if (geom2.Tag.ToString() != "player")
                            {
                                parent.Soundsystem.EffectSystem.BoxBang.Play((xnapitch * xnavolume) * (parent.Soundsystem.EffectSystem.EffectVolume / 10), xnapan * -1, xnabalance); 
                            }
                        }        
                    }
                }   
            }
            return true;
        }        
    }
}
