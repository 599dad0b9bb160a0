// Stand-in for Farseer Physics 2.x (FarseerGames.FarseerPhysics.Factories): BodyFactory and GeomFactory make bodies
// and geoms and add them to the simulator. Geom outlines are centred on the body (a polygon on its centroid);
// the grid cell size of Farseer's distance grid has no use here. Circles are polygons with the given edge count.
using System;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Factories
{
    public class BodyFactory
    {
        public static BodyFactory Instance { get; } = new BodyFactory();

        public Body CreateRectangleBody(PhysicsSimulator physicsSimulator, float width, float height, float mass)
        {
            return Add(physicsSimulator, new Body(mass, mass * (width * width + height * height) / 12));
        }

        public Body CreateCircleBody(PhysicsSimulator physicsSimulator, float radius, float mass)
        {
            return Add(physicsSimulator, new Body(mass, mass * radius * radius / 2));
        }

        // Moment of inertia from the spread of the outline's points (exact for a rectangle).
        public Body CreatePolygonBody(PhysicsSimulator physicsSimulator, Vertices vertices, float mass)
        {
            Vector2 centroid = vertices.GetCentroid();
            float spread = 0;
            foreach (Vector2 vertex in vertices)
                spread += (vertex - centroid).LengthSquared();
            return Add(physicsSimulator, new Body(mass, mass * spread / (3 * vertices.Count)));
        }

        static Body Add(PhysicsSimulator physicsSimulator, Body body)
        {
            physicsSimulator.Add(body);
            return body;
        }
    }

    public class GeomFactory
    {
        public static GeomFactory Instance { get; } = new GeomFactory();

        public Geom CreateRectangleGeom(PhysicsSimulator physicsSimulator, Body body, float width, float height)
        {
            return CreateRectangleGeom(physicsSimulator, body, width, height, 0);
        }

        public Geom CreateRectangleGeom(PhysicsSimulator physicsSimulator, Body body, float width, float height, float gridCellSize)
        {
            Vertices vertices = new Vertices { new Vector2(0, 0), new Vector2(width, 0), new Vector2(width, height), new Vector2(0, height) };
            return CreatePolygonGeom(physicsSimulator, body, vertices, gridCellSize);
        }

        public Geom CreateCircleGeom(PhysicsSimulator physicsSimulator, Body body, float radius, int edges)
        {
            Vertices vertices = new Vertices();
            for (int i = 0; i < edges; i++)
                vertices.Add(radius * new Vector2((float)Math.Cos(MathHelper.TwoPi * i / edges), (float)Math.Sin(MathHelper.TwoPi * i / edges)));
            return CreatePolygonGeom(physicsSimulator, body, vertices, 0);
        }

        public Geom CreatePolygonGeom(PhysicsSimulator physicsSimulator, Body body, Vertices vertices, float gridCellSize)
        {
            Vector2 centroid = vertices.GetCentroid();
            Vertices local = new Vertices();
            foreach (Vector2 vertex in vertices)
                local.Add(vertex - centroid);
            Geom geom = new Geom(body, local);
            physicsSimulator.Add(geom);
            return geom;
        }
    }
}
