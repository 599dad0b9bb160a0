// NightPixleShader: the night-time darkness that Game1's GameDraw lays over the screen by drawing the
// 1280x720 blackbackdrop with this effect. It darkens the screen by `nightshade` (0 = day, 1 = full
// night) and leaves clear circles around the first `numberofpoints` player points and the first
// `numberoffirepoints` dragon-fire points (all given as screen position / (1280, 720)).
//
// OpenGL pixel shader in the form MonoGame's effects use (GLSL 1.10). It has no vertex shader of its
// own: SpriteBatch's vertex shader stays in use and hands over vTexCoord0.
// NightPixleShader.targets turns this file into Content/NightPixleShader.xnb. Each effect parameter
// is one vec4 slot of ps_uniforms_vec4, named by one "#define name ps_uniforms_vec4[slot].xy" (float2)
// or ".x" (float) line below; the build reads those lines to declare the parameters.

#ifdef GL_ES
precision mediump float;
precision mediump int;
#endif

uniform vec4 ps_uniforms_vec4[10];
#define pos                ps_uniforms_vec4[0].xy
#define pos2               ps_uniforms_vec4[1].xy
#define pos3               ps_uniforms_vec4[2].xy
#define pos4               ps_uniforms_vec4[3].xy
#define firepoint1         ps_uniforms_vec4[4].xy
#define firepoint2         ps_uniforms_vec4[5].xy
#define firepoint3         ps_uniforms_vec4[6].xy
#define numberofpoints     ps_uniforms_vec4[7].x
#define numberoffirepoints ps_uniforms_vec4[8].x
#define nightshade         ps_uniforms_vec4[9].x

varying vec4 vTexCoord0;

const vec2 screenSize = vec2(1280.0, 720.0);

// 1 within `inner` pixels of the point, fading to 0 at `outer` pixels.
float lightAround(vec2 point, float inner, float outer)
{
    float pixels = distance(vTexCoord0.xy * screenSize, point * screenSize);
    return 1.0 - smoothstep(inner, outer, pixels);
}

void main()
{
    float lit = 0.0;
    if (numberofpoints > 0.5) lit = max(lit, lightAround(pos, 110.0, 200.0));
    if (numberofpoints > 1.5) lit = max(lit, lightAround(pos2, 110.0, 200.0));
    if (numberofpoints > 2.5) lit = max(lit, lightAround(pos3, 110.0, 200.0));
    if (numberofpoints > 3.5) lit = max(lit, lightAround(pos4, 110.0, 200.0));
    if (numberoffirepoints > 0.5) lit = max(lit, lightAround(firepoint1, 40.0, 110.0));
    if (numberoffirepoints > 1.5) lit = max(lit, lightAround(firepoint2, 40.0, 110.0));
    if (numberoffirepoints > 2.5) lit = max(lit, lightAround(firepoint3, 40.0, 110.0));

    // Black with alpha = darkness: SpriteBatch's alpha blending scales what lies below by (1 - alpha).
    gl_FragColor = vec4(0.0, 0.0, 0.0, nightshade * (1.0 - lit));
}
