/* Stands in for libNatQUAVENIA.so, the native core of the imagery SDK that CALTALOR wraps
   (002_CALTALOR/src/NatBSDKPINVOKE.cs: every DllImport has EntryPoint "CSharp_" + name).
   The real core fetches imagery from a remote server; this one reads local folders instead:
     <source>/source.ini                     name, lat, lon (default position), crs (EPSG:4326 or UTM EPSG:326zz/327zz)
     <source>/<kind>/<layer>/layer.ini       layer attributes: extent=xmin;ymin;xmax;ymax (source crs), orientation, date, ...
        kind by BLdatatype: 1 discrete, 2 discrete_overlay, 3 ortho, 4 ortho_overlay, 5 model, 6 dtm, 7 dsm, 8 lidar
     <source>/ortho/<layer>/mosaic.ppm       mosaic over the extent (P6 RGB); ortho_overlay: mosaic.pam (P7 RGBA)
     <source>/discrete/<layer>/<ID>.ini+.ppm one oblique image: metadata named as the BDiscreteImage getters, and pixels
     <source>/discrete_overlay/<name>/<ID>.pam  overlay of a discrete image
     <source>/dtm/<layer>/dtm.asc            terrain heights, ESRI ASCII grid (rows north to south, values at cell centres)
     <source>/lidar/<layer>/points.txt       LiDAR points: a header line naming the PrilaZoLiDARPoint fields, one point a line
     <source>/model/<layer>/model.txt        3D model: "building ID x y z" (base point), "v x y z u v", "mesh TEXTURE.ppm|-",
                                             "shape PART r g b" (PART = building part letter), "t i j k" (vertex indices)
     <source>/gazetteer.txt                  places: name;level;x;y (source crs; level 0 town .. 3 address)
   make_sample.py writes a small sample set in this layout. A source named by URL reports a connection failure (after
   asking the proxy settings, when set, for the server and a basic authorisation).
   Conventions follow the wrappers: loaders and discrete images are int ids (Create gives an id with no reference,
   Clone adds one, Dispose drops one); returned strings are malloc'd (the marshaller frees them); bool is a 4-byte
   int; directors hand over function pointers (NULL = base behaviour); image lines are numbered from the bottom
   row (n = 0), as PrivateImageReceiver.SetLine reads them. Ortho tiles are 256x256 cells of a quadtree over the
   layer extent (key digits 0 top-left, 1 top-right, 2 bottom-left, 3 bottom-right). Discrete images: zoom 0 is the
   level where the whole image fits one 256 tile, each level doubles, the last is full resolution. Image <-> ground:
   the projective map given by the footprint corners (UL, UR, LR, LL) on the plane z = Elevation, and the camera
   at (CameraLat, CameraLon, Alt) for heights. DTM tiles, model vertices and texture coordinates are BLfixed32 ints
   (value * 2^20; model vertices relative to the vertex offset); a DTM tile is as many rows (north to south) of as many
   samples as the grid has columns, its covering the tile's width in metres. Licences: a licence file (key=value lines)
   has its attributes reported and is refused, as expired when its "expires" date (YYYY-MM-DD) is past, else as not
   licensed; none is ever held. */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include <dirent.h>
#include <unistd.h>
#include <pthread.h>
#include <locale.h>
#include <limits.h>
#include <strings.h>
#include <time.h>

#define API __attribute__((visibility("default")))
#define D2R (M_PI / 180)
typedef unsigned char u8;
enum { OK = 0, E_NOTFOUND = -3, E_BADINPUT = -4, E_NOSOURCE = -5, E_NOTINIT = -8, E_CORRUPT = -9, E_NOTLICENSED = -11, E_NOTACCURATE = -12,
       E_EXPIRED = -13 };
enum { T_INT32 = 2, T_FLOAT64 = 4, T_STRING = 5 };
static const char *KIND[] = { "", "discrete", "discrete_overlay", "ortho", "ortho_overlay", "model", "dtm", "dsm", "lidar" };

/* ---- directors: the managed overrides of a receiver object ---- */
typedef struct { void *cb[8]; u8 *line; } Dir;
#define CB(d, i, T) ((T)((d) ? (d)->cb[i] : NULL))
typedef void (*StrFn)(const char *);
typedef void (*AttrFn)(const char *, int, const char *);
typedef void (*InitFn)(int, int, int);
typedef void (*SetLineFn)(int, u8 *);
typedef u8 *(*GetLineFn)(int);
typedef void (*IntFn)(int);
typedef int (*AddFn)(int);
typedef void (*VoidFn)(void);
typedef void (*NotifyFn)(int, int, const char *);
#define DIRECTOR(N) API Dir *CSharp_new_##N(void) { return calloc(1, sizeof(Dir)); } \
	API void CSharp_delete_##N(Dir *d) { if (d) free(d->line); free(d); }
DIRECTOR(PrilaZoAbstractExecutor) DIRECTOR(PrilaZoEventViewer) DIRECTOR(NatStringReceiver) DIRECTOR(NatAttributesReceiver)
DIRECTOR(NatBitmapSerializer) DIRECTOR(PrilaZoImage) DIRECTOR(PrilaZoDiscreteImageListW) DIRECTOR(PrilaZoProxySettings)
DIRECTOR(NatBDTMGrid) DIRECTOR(PrilaZoLiDAR) DIRECTOR(NatModelReceiver) DIRECTOR(NatMeshReceiver) DIRECTOR(NatShapeReceiver)
API void CSharp_PrilaZoAbstractExecutor_director_connect(Dir *d, void *a, void *b) { d->cb[0] = a; d->cb[1] = b; }
API void CSharp_PrilaZoEventViewer_director_connect(Dir *d, void *a, void *b) { d->cb[0] = a; d->cb[1] = b; }
API void CSharp_NatStringReceiver_director_connect(Dir *d, void *a) { d->cb[0] = a; }
API void CSharp_NatAttributesReceiver_director_connect(Dir *d, void *a) { d->cb[0] = a; }
API void CSharp_NatBitmapSerializer_director_connect(Dir *d, void *a, void *b) { d->cb[0] = a; d->cb[1] = b; }
API void CSharp_PrilaZoImage_director_connect(Dir *d, void *a, void *b, void *c) { d->cb[0] = a; d->cb[1] = b; d->cb[2] = c; }
API void CSharp_PrilaZoDiscreteImageListW_director_connect(Dir *d, void *a) { d->cb[0] = a; }
API void CSharp_PrilaZoProxySettings_director_connect(Dir *d, void *a, void *b) { d->cb[0] = a; d->cb[1] = b; }
API void CSharp_NatBDTMGrid_director_connect(Dir *d, void *a, void *b, void *c) { d->cb[0] = a; d->cb[1] = b; d->cb[2] = c; }
API void CSharp_PrilaZoLiDAR_director_connect(Dir *d, void *a) { d->cb[0] = a; }
API void CSharp_NatModelReceiver_director_connect(Dir *d, void *a, void *b, void *c, void *e, void *f, void *g, void *h, void *i)
{ void *cb[8] = { a, b, c, e, f, g, h, i }; memcpy(d->cb, cb, sizeof cb); }
API void CSharp_NatMeshReceiver_director_connect(Dir *d, void *a, void *b, void *c) { d->cb[0] = a; d->cb[1] = b; d->cb[2] = c; }
API void CSharp_NatShapeReceiver_director_connect(Dir *d, void *a, void *b, void *c) { d->cb[0] = a; d->cb[1] = b; d->cb[2] = c; }

/* ---- state: one recursive lock (callbacks may call back in); numbers always in the C locale ---- */
static pthread_mutex_t mu = PTHREAD_RECURSIVE_MUTEX_INITIALIZER_NP;
static locale_t cloc;
static int lock_(void) { pthread_mutex_lock(&mu); if (!cloc) cloc = newlocale(LC_ALL_MASK, "C", 0); uselocale(cloc); return 0; }
static void unlock_(int *p) { (void)p; pthread_mutex_unlock(&mu); }
#define LOCKED int lk_ __attribute__((cleanup(unlock_), unused)) = lock_()

typedef struct { int n; char **k, **v; } Ini;
typedef struct { int w, h, c; u8 *px; } Img;
typedef struct { int ll, zone, south; } Crs;
typedef struct { int type; char *name, *dir; Ini ini; double ext[4]; Img img; double *v, g[3]; int nv, w, h; } Layer;
typedef struct { int refs; char *path, *srcdir; Crs crs; Ini ini; double H[9], Hi[9], cam[3], elev, selx, sely; Img img; } Disc;
typedef struct { char *name; int prio; Crs crs; Ini ini; Layer *lay; int nlay; int *imgs, nimgs; } Src;
typedef struct { int refs; Src **src; int nsrc; char *last; } Loader;

static int inited;
static Dir *executor, *viewer, *proxy;
static Loader **loaders; static int nloaders;
static Disc **discs; static int ndiscs;

static char *cat(const char *a, const char *b, const char *c)
{
	char *s = malloc(strlen(a) + strlen(b) + strlen(c) + 1);
	return strcat(strcat(strcpy(s, a), b), c);
}
static char *dupstr(const char *s) { return s ? strdup(s) : NULL; }

static int ini_load(Ini *ini, const char *path)
{
	char line[1024], *eq;
	FILE *f = fopen(path, "r");
	if (!f) return 0;
	while (fgets(line, sizeof line, f)) {
		line[strcspn(line, "\r\n")] = 0;
		if (line[0] == '#' || !(eq = strchr(line, '='))) continue;
		*eq = 0;
		ini->k = realloc(ini->k, (ini->n + 1) * sizeof(char *));
		ini->v = realloc(ini->v, (ini->n + 1) * sizeof(char *));
		ini->k[ini->n] = strdup(line);
		ini->v[ini->n++] = strdup(eq + 1);
	}
	fclose(f);
	return 1;
}
static void ini_free(Ini *ini)
{
	for (int i = 0; i < ini->n; i++) { free(ini->k[i]); free(ini->v[i]); }
	free(ini->k); free(ini->v); memset(ini, 0, sizeof *ini);
}
static const char *ini_get(const Ini *ini, const char *k)
{
	for (int i = 0; i < ini->n; i++) if (!strcmp(ini->k[i], k)) return ini->v[i];
	return NULL;
}
static double ini_num(const Ini *ini, const char *k) { const char *v = ini_get(ini, k); return v ? atof(v) : NAN; }

/* PPM (P6, RGB) or PAM (P7, RGBA) */
static int img_load(Img *im, const char *path)
{
	char tok[32];
	int maxv = 255;
	FILE *f = fopen(path, "rb");
	if (!f) return 0;
	im->c = 3;
	if (fscanf(f, "%31s", tok) == 1 && !strcmp(tok, "P6")) {
		if (fscanf(f, "%d %d %d", &im->w, &im->h, &maxv) != 3) im->w = 0;
	} else
		while (fscanf(f, "%31s", tok) == 1 && strcmp(tok, "ENDHDR"))
			if (!strcmp(tok, "WIDTH")) fscanf(f, "%d", &im->w);
			else if (!strcmp(tok, "HEIGHT")) fscanf(f, "%d", &im->h);
			else if (!strcmp(tok, "DEPTH")) fscanf(f, "%d", &im->c);
	fgetc(f);
	im->px = im->w > 0 && im->h > 0 ? malloc((size_t)im->w * im->h * im->c) : NULL;
	if (im->px && fread(im->px, (size_t)im->w * im->c, im->h, f) != (size_t)im->h) { free(im->px); im->px = NULL; }
	fclose(f);
	return im->px != NULL;
}

/* ---- coordinate systems: WGS84 lon/lat and UTM (transverse Mercator, Krueger series) ---- */
static int crs_parse(const char *s, Crs *c)
{
	int code;
	if (!s || sscanf(s, "EPSG:%d", &code) != 1) return 0;
	c->ll = code == 4326; c->zone = code % 100; c->south = code / 100 == 327;
	return c->ll || ((code / 100 == 326 || code / 100 == 327) && c->zone >= 1 && c->zone <= 60);
}
static void tm_k(double *A, double al[3], double be[3], double de[3])
{
	double f = 1 / 298.257223563, n = f / (2 - f), n2 = n * n, n3 = n2 * n;
	*A = 6378137.0 / (1 + n) * (1 + n2 / 4 + n2 * n2 / 64);
	al[0] = n / 2 - 2 * n2 / 3 + 5 * n3 / 16; al[1] = 13 * n2 / 48 - 3 * n3 / 5; al[2] = 61 * n3 / 240;
	be[0] = n / 2 - 2 * n2 / 3 + 37 * n3 / 96; be[1] = n2 / 48 + n3 / 15; be[2] = 17 * n3 / 480;
	de[0] = 2 * n - 2 * n2 / 3 - 2 * n3; de[1] = 7 * n2 / 3 - 8 * n3 / 5; de[2] = 56 * n3 / 15;
}
static void to_ll(const Crs *c, double x, double y, double *lat, double *lon)
{
	double A, al[3], be[3], de[3];
	if (c->ll) { *lon = x; *lat = y; return; }
	tm_k(&A, al, be, de);
	double xi = (y - (c->south ? 1e7 : 0)) / (0.9996 * A), eta = (x - 5e5) / (0.9996 * A), xp = xi, ep = eta;
	for (int j = 1; j <= 3; j++) {
		xp -= be[j - 1] * sin(2 * j * xi) * cosh(2 * j * eta);
		ep -= be[j - 1] * cos(2 * j * xi) * sinh(2 * j * eta);
	}
	double chi = asin(sin(xp) / cosh(ep)), phi = chi;
	for (int j = 1; j <= 3; j++) phi += de[j - 1] * sin(2 * j * chi);
	*lat = phi / D2R;
	*lon = c->zone * 6 - 183 + atan2(sinh(ep), cos(xp)) / D2R;
}
static void from_ll(const Crs *c, double lat, double lon, double *x, double *y)
{
	double A, al[3], be[3], de[3], f = 1 / 298.257223563, n = f / (2 - f), s = 2 * sqrt(n) / (1 + n);
	if (c->ll) { *x = lon; *y = lat; return; }
	tm_k(&A, al, be, de);
	double phi = lat * D2R, lam = (lon - (c->zone * 6 - 183)) * D2R;
	double t = sinh(atanh(sin(phi)) - s * atanh(s * sin(phi)));
	double xi = atan2(t, cos(lam)), eta = atanh(sin(lam) / sqrt(1 + t * t)), X = xi, Y = eta;
	for (int j = 1; j <= 3; j++) {
		X += al[j - 1] * sin(2 * j * xi) * cosh(2 * j * eta);
		Y += al[j - 1] * cos(2 * j * xi) * sinh(2 * j * eta);
	}
	*x = 5e5 + 0.9996 * A * Y;
	*y = (c->south ? 1e7 : 0) + 0.9996 * A * X;
}
static void conv(const Crs *a, const Crs *b, double *x, double *y)
{
	double lat, lon;
	if (a->ll == b->ll && (a->ll || (a->zone == b->zone && a->south == b->south))) return;
	to_ll(a, *x, *y, &lat, &lon);
	from_ll(b, lat, lon, x, y);
}
/* the crs a caller names, or the source's own when none */
static int req_crs(const Crs *own, const char *crs, Crs *out)
{
	if (!crs || !*crs) { *out = *own; return 1; }
	return crs_parse(crs, out);
}
static void conv_box(const Crs *a, const Crs *b, const double in[4], double out[4])
{
	out[0] = out[1] = INFINITY; out[2] = out[3] = -INFINITY;
	for (int i = 0; i < 4; i++) {
		double x = in[i & 1 ? 2 : 0], y = in[i & 2 ? 3 : 1];
		conv(a, b, &x, &y);
		out[0] = fmin(out[0], x); out[1] = fmin(out[1], y); out[2] = fmax(out[2], x); out[3] = fmax(out[3], y);
	}
}

/* ---- planar geometry ---- */
static int in_poly(const double *p, int n, double x, double y)
{
	int in = 0;
	for (int i = 0, j = n - 1; i < n; j = i++)
		if ((p[2 * i + 1] > y) != (p[2 * j + 1] > y) &&
		    x < (p[2 * j] - p[2 * i]) * (y - p[2 * i + 1]) / (p[2 * j + 1] - p[2 * i + 1]) + p[2 * i])
			in = !in;
	return in;
}
static double side(const double *a, const double *b, const double *c) { return (b[0] - a[0]) * (c[1] - a[1]) - (b[1] - a[1]) * (c[0] - a[0]); }
static int quad_box(const double q[8], const double b[4])
{
	double r[8] = { b[0], b[1], b[2], b[1], b[2], b[3], b[0], b[3] };
	for (int i = 0; i < 4; i++)
		if (in_poly(r, 4, q[2 * i], q[2 * i + 1]) || in_poly(q, 4, r[2 * i], r[2 * i + 1])) return 1;
	for (int i = 0; i < 4; i++)
		for (int j = 0; j < 4; j++) {
			const double *a = q + 2 * i, *b2 = q + 2 * ((i + 1) % 4), *c = r + 2 * j, *d = r + 2 * ((j + 1) % 4);
			if (side(a, b2, c) * side(a, b2, d) < 0 && side(c, d, a) * side(c, d, b2) < 0) return 1;
		}
	return 0;
}
/* H maps image pixels to ground: the projective map through four point pairs (8 equations, Gauss-Jordan) */
static int homography(const double *src, const double *dst, double H[9])
{
	double M[8][9];
	for (int i = 0; i < 4; i++) {
		double u = src[2 * i], v = src[2 * i + 1], x = dst[2 * i], y = dst[2 * i + 1];
		double r0[9] = { u, v, 1, 0, 0, 0, -u * x, -v * x, x }, r1[9] = { 0, 0, 0, u, v, 1, -u * y, -v * y, y };
		memcpy(M[2 * i], r0, sizeof r0); memcpy(M[2 * i + 1], r1, sizeof r1);
	}
	for (int c = 0; c < 8; c++) {
		int p = c;
		for (int r = c + 1; r < 8; r++) if (fabs(M[r][c]) > fabs(M[p][c])) p = r;
		if (fabs(M[p][c]) < 1e-12) return 0;
		for (int k = 0; k < 9; k++) { double t = M[c][k]; M[c][k] = M[p][k]; M[p][k] = t; }
		for (int r = 0; r < 8; r++)
			if (r != c) { double f = M[r][c] / M[c][c]; for (int k = c; k < 9; k++) M[r][k] -= f * M[c][k]; }
	}
	for (int i = 0; i < 8; i++) H[i] = M[i][8] / M[i][i];
	H[8] = 1;
	return 1;
}
static void h_inv(const double m[9], double r[9])
{
	r[0] = m[4] * m[8] - m[5] * m[7]; r[1] = m[2] * m[7] - m[1] * m[8]; r[2] = m[1] * m[5] - m[2] * m[4];
	r[3] = m[5] * m[6] - m[3] * m[8]; r[4] = m[0] * m[8] - m[2] * m[6]; r[5] = m[2] * m[3] - m[0] * m[5];
	r[6] = m[3] * m[7] - m[4] * m[6]; r[7] = m[1] * m[6] - m[0] * m[7]; r[8] = m[0] * m[4] - m[1] * m[3];
	double det = m[0] * r[0] + m[1] * r[3] + m[2] * r[6];
	for (int i = 0; i < 9; i++) r[i] /= det;
}
static int h_apply(const double H[9], double u, double v, double *x, double *y)
{
	double w = H[6] * u + H[7] * v + H[8];
	*x = (H[0] * u + H[1] * v + H[2]) / w;
	*y = (H[3] * u + H[4] * v + H[5]) / w;
	return w > 0;
}

/* ---- events ---- */
static void notify(int type, int code, const char *msg)
{
	typedef int (*EnabledFn)(int);
	EnabledFn en = CB(viewer, 0, EnabledFn);
	if (viewer && (!en || en(type)) && CB(viewer, 1, NotifyFn)) CB(viewer, 1, NotifyFn)(type, code, msg);
}

/* ---- discrete images (global ids, never reused, never -1) ---- */
static Disc *disc(int id) { return inited && id > 0 && id <= ndiscs ? discs[id - 1] : NULL; }
static int disc_read(Disc *d)
{
	Ini ini = { 0 };
	char *p = cat(d->path, ".ini", "");
	int ok = ini_load(&ini, p);
	free(p);
	if (!ok) return 0;
	ini_free(&d->ini);
	d->ini = ini;
	double c = ini_num(&ini, "ImageCols"), r = ini_num(&ini, "ImageRows");
	double px[8] = { 0, 0, c, 0, c, r, 0, r }, w[8];
	const char *k[8] = { "ULx", "ULy", "URx", "URy", "LRx", "LRy", "LLx", "LLy" };
	for (int i = 0; i < 8; i++) w[i] = ini_num(&ini, k[i]);
	if (!homography(px, w, d->H)) return 0;
	h_inv(d->H, d->Hi);
	d->elev = ini_num(&ini, "Elevation");
	from_ll(&d->crs, ini_num(&ini, "CameraLat"), ini_num(&ini, "CameraLon"), &d->cam[0], &d->cam[1]);
	d->cam[2] = ini_num(&ini, "Alt");
	return 1;
}
static void disc_release(int id)
{
	Disc *d = id > 0 && id <= ndiscs ? discs[id - 1] : NULL;
	if (!d || --d->refs > 0) return;
	ini_free(&d->ini); free(d->img.px); free(d->path); free(d->srcdir); free(d);
	discs[id - 1] = NULL;
}
static void corners(const Disc *d, double q[8])
{
	const char *k[8] = { "ULx", "ULy", "URx", "URy", "LRx", "LRy", "LLx", "LLy" };
	for (int i = 0; i < 8; i++) q[i] = ini_num(&d->ini, k[i]);
}
static double terrain_z(const Disc *d, double x, double y) { (void)x; (void)y; return d->elev; }

/* ---- terrain grids and LiDAR point files of a layer ---- */
/* ESRI ASCII grid: ncols, nrows, xllcorner, yllcorner, cellsize, NODATA_value, then the rows from the north */
static void dtm_load(Layer *L)
{
	char *p = cat(L->dir, "/dtm.asc", ""), k[32];
	double v, nodata = -9999;
	FILE *f = fopen(p, "r");
	free(p);
	if (!f) return;
	while (fscanf(f, " %31[A-Za-z_] %lf", k, &v) == 2)
		if (!strcasecmp(k, "ncols")) L->w = v; else if (!strcasecmp(k, "nrows")) L->h = v;
		else if (!strcasecmp(k, "xllcorner")) L->g[0] = v; else if (!strcasecmp(k, "yllcorner")) L->g[1] = v;
		else if (!strcasecmp(k, "cellsize")) L->g[2] = v; else if (!strcasecmp(k, "NODATA_value")) nodata = v;
	L->v = L->w > 1 && L->h > 1 && L->g[2] > 0 ? malloc(sizeof(double) * L->w * L->h) : NULL;
	for (L->nv = 0; L->v && L->nv < L->w * L->h && fscanf(f, "%lf", &v) == 1; L->nv++) L->v[L->nv] = v == nodata ? NAN : v;
	fclose(f);
	if (L->nv < L->w * L->h) { free(L->v); L->v = NULL; }
}
/* bilinear between cell centres; NaN outside the grid */
static double dtm_at(const Layer *L, double x, double y)
{
	double cs = L->g[2], fx = (x - L->g[0]) / cs - 0.5, fy = (L->g[1] + L->h * cs - y) / cs - 0.5;
	if (!L->v || fx < -0.5 || fy < -0.5 || fx > L->w - 0.5 || fy > L->h - 0.5) return NAN;
	fx = fmin(fmax(fx, 0), L->w - 1); fy = fmin(fmax(fy, 0), L->h - 1);
	int i = fx >= L->w - 1 ? L->w - 2 : (int)fx, j = fy >= L->h - 1 ? L->h - 2 : (int)fy;
	double a = fx - i, b = fy - j;
	const double *r = L->v + j * L->w + i;
	return (r[0] * (1 - a) + r[1] * a) * (1 - b) + (r[L->w] * (1 - a) + r[L->w + 1] * a) * b;
}
/* a point is the 18 PrilaZoLiDARPoint fields in this order; have_dz / have_RGB follow the columns present */
static const char *LF[18] = { "x", "y", "z", "have_dz", "dz", "intensity", "currentReturn", "numReturnsOfGivenPulse", "scanDirectionFlag",
	"isEdgeOfFlightLine", "classification", "synthetic", "keyPoint", "withheld", "have_RGB", "R", "G", "B" };
static void lidar_load(Layer *L)
{
	char *p = cat(L->dir, "/points.txt", ""), line[1024], *tok, *sp;
	int col[18], nc = 0, hdz = 0, hrgb = 0;
	FILE *f = fopen(p, "r");
	free(p);
	if (!f) return;
	if (fgets(line, sizeof line, f))
		for (tok = strtok_r(line, " \t\r\n", &sp); tok && nc < 18; tok = strtok_r(NULL, " \t\r\n", &sp), nc++) {
			col[nc] = -1;
			for (int k = 0; k < 18; k++) if (!strcmp(tok, LF[k])) col[nc] = k;
			hdz |= col[nc] == 4; hrgb |= col[nc] == 15;
		}
	while (nc && fgets(line, sizeof line, f)) {
		double *pt = (L->v = realloc(L->v, (L->nv + 1) * 18 * sizeof(double))) + L->nv * 18;
		int c = 0;
		memset(pt, 0, 18 * sizeof(double));
		pt[3] = hdz; pt[14] = hrgb;
		for (tok = strtok_r(line, " \t\r\n", &sp); tok && c < nc; tok = strtok_r(NULL, " \t\r\n", &sp), c++)
			if (col[c] >= 0) pt[col[c]] = atof(tok);
		if (c == nc) L->nv++;
	}
	fclose(f);
}

/* ---- sources and loaders ---- */
static int dirs_only(const struct dirent *e) { return e->d_name[0] != '.'; }
static int ini_files(const struct dirent *e) { size_t n = strlen(e->d_name); return n > 4 && !strcmp(e->d_name + n - 4, ".ini") && strcmp(e->d_name, "layer.ini"); }

static Src *src_open(const char *name, int prio)
{
	Src *s = calloc(1, sizeof *s);
	char *p = cat(name, "/source.ini", "");
	int ok = ini_load(&s->ini, p) && crs_parse(ini_get(&s->ini, "crs"), &s->crs);
	free(p);
	if (!ok) { ini_free(&s->ini); free(s); return NULL; }
	s->name = strdup(name); s->prio = prio;
	for (int t = 1; t <= 8; t++) {
		char *kd = cat(name, "/", KIND[t]);
		struct dirent **ls;
		int n = scandir(kd, &ls, dirs_only, alphasort);
		for (int i = 0; i < n; i++) {
			Layer L = { t, strdup(ls[i]->d_name), cat(kd, "/", ls[i]->d_name) };
			char *li = cat(L.dir, "/layer.ini", "");
			if (ini_load(&L.ini, li)) {
				const char *e = ini_get(&L.ini, "extent");
				if (!e || sscanf(e, "%lf;%lf;%lf;%lf", &L.ext[0], &L.ext[1], &L.ext[2], &L.ext[3]) != 4) L.ext[2] = NAN;
				if (t == 3 || t == 4) {
					char *m = cat(L.dir, t == 3 ? "/mosaic.ppm" : "/mosaic.pam", "");
					img_load(&L.img, m);
					free(m);
				}
				if (t == 6) dtm_load(&L);
				if (t == 8) lidar_load(&L);
				if (t == 1) {
					struct dirent **im;
					int ni = scandir(L.dir, &im, ini_files, alphasort);
					for (int j = 0; j < ni; j++) {
						Disc *d = calloc(1, sizeof *d);
						im[j]->d_name[strlen(im[j]->d_name) - 4] = 0;
						d->path = cat(L.dir, "/", im[j]->d_name); d->srcdir = strdup(name); d->crs = s->crs; d->refs = 1;
						if (disc_read(d)) {
							discs = realloc(discs, (ndiscs + 1) * sizeof *discs); discs[ndiscs++] = d;
							s->imgs = realloc(s->imgs, (s->nimgs + 1) * sizeof(int)); s->imgs[s->nimgs++] = ndiscs;
						} else { ini_free(&d->ini); free(d->path); free(d->srcdir); free(d); }
						free(im[j]);
					}
					if (ni >= 0) free(im);
				}
				s->lay = realloc(s->lay, (s->nlay + 1) * sizeof L); s->lay[s->nlay++] = L;
			} else { free(L.name); free(L.dir); }
			free(li); free(ls[i]);
		}
		if (n >= 0) free(ls);
		free(kd);
	}
	return s;
}
static void src_free(Src *s)
{
	for (int i = 0; i < s->nlay; i++) { free(s->lay[i].name); free(s->lay[i].dir); ini_free(&s->lay[i].ini); free(s->lay[i].img.px); free(s->lay[i].v); }
	for (int i = 0; i < s->nimgs; i++) disc_release(s->imgs[i]);
	free(s->lay); free(s->imgs); ini_free(&s->ini); free(s->name); free(s);
}
static Loader *ldr(int id) { return inited && id > 0 && id <= nloaders ? loaders[id - 1] : NULL; }
static void ldr_clear(Loader *l) { for (int i = 0; i < l->nsrc; i++) src_free(l->src[i]); l->nsrc = 0; }
static void ldr_free(int id) { Loader *l = loaders[id - 1]; ldr_clear(l); free(l->src); free(l->last); free(l); loaders[id - 1] = NULL; }
static void used(Loader *l, const char *name) { free(l->last); l->last = strdup(name); }
static Src *src_named(Loader *l, const char *name)
{
	for (int i = 0; i < l->nsrc; i++) if (!strcmp(l->src[i]->name, name)) return l->src[i];
	return NULL;
}
static int omatch(const char *have, int want) { return want == '*' || want == 0 || (have && strchr(have, want)); }
static int dmatch(const char *have, const char *want) { return !want || !*want || (have && !strncmp(have, want, strlen(want))); }
static Layer *find_layer(Loader *l, int type, const char *name, int o, const char *date, const char *dsid, Src **out)
{
	for (int i = 0; i < l->nsrc; i++) {
		Src *s = l->src[i];
		if (dsid && strcmp(dsid, s->name)) continue;
		for (int j = 0; j < s->nlay; j++) {
			Layer *y = &s->lay[j];
			if (y->type == type && (!name || !*name || !strcmp(name, y->name)) &&
			    omatch(ini_get(&y->ini, "orientation"), o) && dmatch(ini_get(&y->ini, "date"), date)) {
				*out = s;
				used(l, s->name);
				return y;
			}
		}
	}
	return NULL;
}

/* string values travel with '%' written as "%0" (';' separates the values of an array) */
static void str_attr(Dir *r, const char *k, int t, const char *v)
{
	char *e = malloc(strlen(v) * 2 + 1), *o = e;
	for (; *v; v++) o = t == T_STRING && *v == '%' ? stpcpy(o, "%0") : (*o = *v, o + 1);
	*o = 0;
	if (CB(r, 0, AttrFn)) CB(r, 0, AttrFn)(k, t, e);
	free(e);
}
/* one attribute "v1;v2;..." typed as int32, float64 or string arrays */
static void send_attr(Dir *r, const char *k, const char *v)
{
	int t = *v ? T_INT32 : T_STRING;
	for (const char *p = v; *p && t != T_STRING; p += *p == ';') {
		char *e;
		strtol(p, &e, 10);
		if (e == p || (*e && *e != ';')) { strtod(p, &e); t = e == p || (*e && *e != ';') ? T_STRING : T_FLOAT64; }
		p = e;
	}
	str_attr(r, k, t, v);
}
static void send_ini(Dir *r, const Ini *ini) { for (int i = 0; i < ini->n; i++) send_attr(r, ini->k[i], ini->v[i]); }

/* ---- rendering ---- */
static u8 *render_ortho(const Layer *y, const Crs *own, const Crs *c, const double b[4], int w, int h)
{
	const Img *m = &y->img;
	u8 *out = calloc((size_t)w * h, m->c);
	for (int j = 0; j < h; j++)
		for (int i = 0; i < w; i++) {
			double x = b[0] + (i + 0.5) * (b[2] - b[0]) / w, yy = b[3] - (j + 0.5) * (b[3] - b[1]) / h;
			conv(c, own, &x, &yy);
			int px = (int)floor((x - y->ext[0]) / (y->ext[2] - y->ext[0]) * m->w), py = (int)floor((y->ext[3] - yy) / (y->ext[3] - y->ext[1]) * m->h);
			if (px >= 0 && py >= 0 && px < m->w && py < m->h) memcpy(out + ((size_t)j * w + i) * m->c, m->px + ((size_t)py * m->w + px) * m->c, m->c);
		}
	return out;
}
/* output pixel (i, j) shows image pixel (ox + (i + .5) k, oy + (j + .5) k) */
static u8 *render_img(const Img *m, double ox, double oy, double k, int w, int h)
{
	u8 *out = calloc((size_t)w * h, m->c);
	for (int j = 0; j < h; j++)
		for (int i = 0; i < w; i++) {
			int px = (int)floor(ox + (i + 0.5) * k), py = (int)floor(oy + (j + 0.5) * k);
			if (px >= 0 && py >= 0 && px < m->w && py < m->h) memcpy(out + ((size_t)j * w + i) * m->c, m->px + ((size_t)py * m->w + px) * m->c, m->c);
		}
	return out;
}
static int emit_ser(Dir *d, int c, int w, int h, u8 *buf)
{
	if (CB(d, 0, InitFn)) CB(d, 0, InitFn)(c, w, h);
	for (int n = 0; n < h && CB(d, 1, SetLineFn); n++) CB(d, 1, SetLineFn)(n, buf + (size_t)(h - 1 - n) * w * c);
	free(buf);
	return OK;
}
static int emit_img(Dir *d, int c, int w, int h, u8 *buf)
{
	if (CB(d, 0, InitFn)) CB(d, 0, InitFn)(c, w, h);
	d->line = realloc(d->line, (size_t)w * c);
	for (int n = 0; n < h; n++) {
		u8 *dst = CB(d, 1, GetLineFn) ? CB(d, 1, GetLineFn)(n) : d->line;
		if (dst) memcpy(dst, buf + (size_t)(h - 1 - n) * w * c, (size_t)w * c);
		if (CB(d, 2, IntFn)) CB(d, 2, IntFn)(n);
	}
	free(buf);
	return OK;
}
static int qt_box(const char *key, double b[4])
{
	for (; key && *key; key++) {
		if (*key < '0' || *key > '3') return 0;
		double mx = (b[0] + b[2]) / 2, my = (b[1] + b[3]) / 2;
		if (*key & 1) b[0] = mx; else b[2] = mx;
		if (*key & 2) b[3] = my; else b[1] = my;
	}
	return 1;
}
static int disc_pixels(Disc *d)
{
	char *p = cat(d->path, ".ppm", "");
	int ok = d->img.px || img_load(&d->img, p);
	free(p);
	return ok;
}
static int zmax(const Img *m) { int z = 0; while (m->w > 256 << z || m->h > 256 << z) z++; return z; }
/* the image itself or the named overlay of it (caller frees an overlay) */
static const Img *disc_layer(Disc *d, const char *overlay, Img *tmp)
{
	if (!overlay || !*overlay) return disc_pixels(d) ? &d->img : NULL;
	char *p = cat(d->srcdir, "/discrete_overlay/", overlay), *q = cat(p, strrchr(d->path, '/'), ".pam");
	int ok = img_load(tmp, q);
	free(p); free(q);
	return ok ? tmp : NULL;
}
static int disc_area(Disc *d, Dir *img, double x, double y, const char *crs, int w, int h, int zoom, const char *overlay)
{
	Crs c;
	Img tmp = { 0 };
	double u, v;
	if (!req_crs(&d->crs, crs, &c) || w <= 0 || h <= 0) return E_BADINPUT;
	const Img *m = disc_layer(d, overlay, &tmp);
	if (!m) return E_NOTFOUND;
	conv(&c, &d->crs, &x, &y);
	h_apply(d->Hi, x, y, &u, &v);
	double k = ldexp(1, zmax(m) - zoom);
	int r = u < 0 || v < 0 || u > m->w || v > m->h || zoom < 0 ? E_NOTFOUND : emit_img(img, m->c, w, h, render_img(m, u - w / 2.0 * k, v - h / 2.0 * k, k, w, h));
	free(tmp.px);
	return r;
}

/* ---- finding discrete images: 0 best containing the point, 1 all containing it, 2 all meeting the box ---- */
static Disc *best;
static int find(int id, Dir *list, int mode, const double *v, int o, const char *crs, const char *date, int *bestid)
{
	Loader *l = ldr(id);
	int found = 0;
	double bd = INFINITY;
	if (!l) return E_NOTINIT;
	best = NULL;
	for (int i = 0; i < l->nsrc; i++) {
		Src *s = l->src[i];
		Crs c;
		double p[4] = { v[0], v[1], v[2], v[3] }, q[8];
		if (!req_crs(&s->crs, crs, &c)) return E_BADINPUT;
		if (mode == 2) conv_box(&c, &s->crs, v, p); else conv(&c, &s->crs, &p[0], &p[1]);
		for (int j = 0; j < s->nimgs; j++) {
			Disc *d = disc(s->imgs[j]);
			if (!d || !omatch(ini_get(&d->ini, "Orientation"), o) || !dmatch(ini_get(&d->ini, "Date"), date)) continue;
			corners(d, q);
			if (mode == 2 ? !quad_box(q, p) : !in_poly(q, 4, p[0], p[1])) continue;
			if (mode != 2) h_apply(d->Hi, p[0], p[1], &d->selx, &d->sely);
			found++;
			used(l, s->name);
			if (mode == 0) {
				double cx = (q[0] + q[2] + q[4] + q[6]) / 4 - p[0], cy = (q[1] + q[3] + q[5] + q[7]) / 4 - p[1];
				if (cx * cx + cy * cy < bd) { bd = cx * cx + cy * cy; best = d; *bestid = s->imgs[j]; }
			} else if (CB(list, 0, AddFn) && CB(list, 0, AddFn)(s->imgs[j]))
				return OK;
		}
	}
	if (mode == 0 && best && list && CB(list, 0, AddFn)) CB(list, 0, AddFn)(*bestid);
	return found ? OK : E_NOTFOUND;
}
#define FIND(N, MODE, PARAMS, V, O, CRS, DATE) API int CSharp_BDataLoader_##N(int id, Dir *list, PARAMS) \
	{ LOCKED; double v[4] = V; int b; return find(id, list, MODE, v, O, CRS, DATE, &b); }
#define P2 double x, double y
#define P4 double x0, double y0, double x1, double y1
#define V2 { x, y, 0, 0 }
#define V4 { x0, y0, x1, y1 }
#define COMMA ,
FIND(FindDiscreteImage__SWIG_0, 0, P2 COMMA int o COMMA const char *crs COMMA const char *date, V2, o, crs, date)
FIND(FindDiscreteImage__SWIG_1, 0, P2 COMMA int o COMMA const char *crs, V2, o, crs, NULL)
FIND(FindDiscreteImage__SWIG_2, 0, P2 COMMA int o, V2, o, NULL, NULL)
FIND(FindDiscreteImage__SWIG_3, 0, P2, V2, '*', NULL, NULL)
FIND(FindDiscreteImages__SWIG_0, 1, P2 COMMA int o COMMA const char *crs COMMA const char *date, V2, o, crs, date)
FIND(FindDiscreteImages__SWIG_1, 1, P2 COMMA int o COMMA const char *crs, V2, o, crs, NULL)
FIND(FindDiscreteImages__SWIG_2, 1, P2 COMMA int o, V2, o, NULL, NULL)
FIND(FindDiscreteImages__SWIG_3, 1, P2, V2, '*', NULL, NULL)
FIND(FindDiscreteImagesByExtent__SWIG_0, 2, P4 COMMA int o COMMA const char *crs COMMA const char *date, V4, o, crs, date)
FIND(FindDiscreteImagesByExtent__SWIG_1, 2, P4 COMMA int o COMMA const char *crs, V4, o, crs, NULL)
FIND(FindDiscreteImagesByExtent__SWIG_2, 2, P4 COMMA int o, V4, o, NULL, NULL)
FIND(FindDiscreteImagesByExtent__SWIG_3, 2, P4, V4, '*', NULL, NULL)

API int CSharp_BDataLoader_GetDiscreteImage(int id, Dir *list, const char *name)
{
	LOCKED;
	Loader *l = ldr(id);
	if (!l) return E_NOTINIT;
	for (int i = 0; i < l->nsrc; i++)
		for (int j = 0; j < l->src[i]->nimgs; j++) {
			Disc *d = disc(l->src[i]->imgs[j]);
			if (d && name && !strcmp(name, ini_get(&d->ini, "ID") ? ini_get(&d->ini, "ID") : "")) {
				used(l, l->src[i]->name);
				if (CB(list, 0, AddFn)) CB(list, 0, AddFn)(l->src[i]->imgs[j]);
				return OK;
			}
		}
	return E_NOTFOUND;
}
static int area_best(int id, Dir *img, double x, double y, const char *crs, int w, int h, int zoom, int o, const char *date)
{
	double v[4] = { x, y, 0, 0 };
	int b, r = find(id, NULL, 0, v, o, crs, date, &b);
	return r == OK ? disc_area(best, img, x, y, crs, w, h, zoom, NULL) : r;
}
#define AREA_ARGS int id, Dir *img, double x, double y, const char *crs, int w, int h, int zoom
API int CSharp_BDataLoader_LoadDiscreteImageArea__SWIG_0(AREA_ARGS, int o, const char *date) { LOCKED; return area_best(id, img, x, y, crs, w, h, zoom, o, date); }
API int CSharp_BDataLoader_LoadDiscreteImageArea__SWIG_1(AREA_ARGS, int o) { LOCKED; return area_best(id, img, x, y, crs, w, h, zoom, o, NULL); }
API int CSharp_BDataLoader_LoadDiscreteImageArea__SWIG_2(AREA_ARGS) { LOCKED; return area_best(id, img, x, y, crs, w, h, zoom, '*', NULL); }

/* ---- start-up ---- */
API int CSharp_BLfixed32_scalingFactorShift_get(void) { return 20; }      /* 1 + 11 + 20 bits */
API int CSharp_BLfixed32_one_get(void) { return 1 << 20; }
API int CSharp_BLfixed24_one_get(void) { return 1 << 12; }                /* 1 + 11 + 12 bits */
API char *CSharp_GetCurrentVersion(void) { return strdup("1.0.0 (local data sources)"); }
API int CSharp_Initialize__SWIG_1(int memKB, int diskKB, const char *cacheDir, Dir *exec)
{
	LOCKED;
	(void)memKB; (void)diskKB; (void)cacheDir;   /* local folders need no cache */
	executor = exec;
	inited = 1;
	return OK;
}
API int CSharp_Release(void)
{
	LOCKED;
	if (CB(executor, 1, VoidFn)) CB(executor, 1, VoidFn)();
	for (int i = 1; i <= nloaders; i++) if (loaders[i - 1]) ldr_free(i);
	inited = 0;
	return OK;
}
API void CSharp_SetEventViewer(Dir *v) { LOCKED; viewer = v; }
API char *CSharp_GetMachineID(void)
{
	char buf[128] = "";
	FILE *f = fopen("/etc/machine-id", "r");
	if (f) { if (!fgets(buf, sizeof buf, f)) buf[0] = 0; fclose(f); }
	buf[strcspn(buf, "\r\n")] = 0;
	if (!buf[0]) snprintf(buf, sizeof buf, "%08lx", gethostid());
	return strdup(buf);
}
API char *CSharp_GetDomainName(void)
{
	char buf[256] = "";
	if (getdomainname(buf, sizeof buf) || !strcmp(buf, "(none)")) buf[0] = 0;
	return strdup(buf);
}

/* ---- data loader: ids, data sources ---- */
API int CSharp_BDataLoader_Create(void)
{
	LOCKED;
	if (!inited) return 0;
	loaders = realloc(loaders, (nloaders + 1) * sizeof *loaders);
	loaders[nloaders++] = calloc(1, sizeof(Loader));
	return nloaders;
}
API int CSharp_BDataLoader_Clone(int id) { LOCKED; Loader *l = ldr(id); if (!l) return E_NOTINIT; l->refs++; return OK; }
API int CSharp_BDataLoader_Dispose(int id) { LOCKED; Loader *l = ldr(id); if (!l) return E_NOTINIT; if (--l->refs <= 0) ldr_free(id); return OK; }
API int CSharp_BDataLoader_RemoveDataSource(int id, const char *name)
{
	LOCKED;
	Loader *l = ldr(id);
	if (!l) return E_NOTINIT;
	for (int i = 0; i < l->nsrc; i++)
		if (name && !strcmp(l->src[i]->name, name)) {
			src_free(l->src[i]);
			memmove(l->src + i, l->src + i + 1, (--l->nsrc - i) * sizeof *l->src);
			return OK;
		}
	return E_NOSOURCE;
}
/* sources are kept by ascending priority value; a folder added again replaces itself */
API int CSharp_BDataLoader_AddDataSource(int id, int prio, const char *name)
{
	LOCKED;
	Loader *l = ldr(id);
	if (!l) return E_NOTINIT;
	if (!name || !*name) return E_BADINPUT;
	if (strstr(name, "://")) {   /* through the proxy, if one is set (asked for basic authorisation, realm = the proxy) */
		typedef char *(*ServerFn)(void);
		typedef char *(*AuthFn)(int, const char *);
		char *srv = CB(proxy, 0, ServerFn) ? CB(proxy, 0, ServerFn)() : NULL, *m;
		char *auth = srv && *srv && CB(proxy, 1, AuthFn) ? CB(proxy, 1, AuthFn)(1, srv) : NULL;
		if (asprintf(&m, "Connection to %s%s%s%s failed: no network access from the local stand-in", name, srv && *srv ? " through proxy " : "",
		             srv && *srv ? srv : "", auth && *auth ? " (authorised)" : "") >= 0) { notify(4, 1, m); free(m); }
		free(srv); free(auth);
		return E_NOSOURCE;
	}
	Src *s = src_open(name, prio);
	if (!s) return E_NOSOURCE;
	CSharp_BDataLoader_RemoveDataSource(id, name);
	int i = l->nsrc;
	l->src = realloc(l->src, (l->nsrc + 1) * sizeof *l->src);
	while (i > 0 && l->src[i - 1]->prio > prio) { l->src[i] = l->src[i - 1]; i--; }
	l->src[i] = s;
	l->nsrc++;
	return OK;
}
API int CSharp_BDataLoader_ClearDataSources(int id) { LOCKED; Loader *l = ldr(id); if (!l) return E_NOTINIT; ldr_clear(l); return OK; }
API int CSharp_BDataLoader_GetDataSources(int id, Dir *r)
{
	LOCKED;
	Loader *l = ldr(id);
	if (!l) return E_NOTINIT;
	for (int i = 0; i < l->nsrc; i++) if (CB(r, 0, StrFn)) CB(r, 0, StrFn)(l->src[i]->name);
	return OK;
}
static double deflt(int id, const char *dsid, const char *k)
{
	Loader *l = ldr(id);
	Src *s = !l ? NULL : dsid ? src_named(l, dsid) : l->nsrc ? l->src[0] : NULL;
	return s ? ini_num(&s->ini, k) : NAN;
}
API double CSharp_BDataLoader_GetDefaultLatitude__SWIG_0(int id, const char *ds) { LOCKED; return deflt(id, ds, "lat"); }
API double CSharp_BDataLoader_GetDefaultLatitude__SWIG_1(int id) { LOCKED; return deflt(id, NULL, "lat"); }
API double CSharp_BDataLoader_GetDefaultLongitude__SWIG_0(int id, const char *ds) { LOCKED; return deflt(id, ds, "lon"); }
API double CSharp_BDataLoader_GetDefaultLongitude__SWIG_1(int id) { LOCKED; return deflt(id, NULL, "lon"); }
API char *CSharp_BDataLoader_GetLastDataSourceUsed(int id) { LOCKED; Loader *l = ldr(id); return l ? dupstr(l->last) : NULL; }

/* ---- catalogue ---- */
static int available(int id, Dir *r, int type, const char *dsid)
{
	Loader *l = ldr(id);
	int n = 0;
	if (!l) return E_NOTINIT;
	for (int i = 0; i < l->nsrc; i++)
		for (int j = 0; j < l->src[i]->nlay; j++)
			if ((!dsid || !strcmp(dsid, l->src[i]->name)) && (type == 0 || l->src[i]->lay[j].type == type)) {
				str_attr(r, "layer", T_STRING, l->src[i]->lay[j].name);
				n++;
			}
	return n ? OK : E_NOTFOUND;
}
API int CSharp_BDataLoader_GetAvailableData__SWIG_0(int id, Dir *r, int type, const char *ds) { LOCKED; return available(id, r, type, ds); }
API int CSharp_BDataLoader_GetAvailableData__SWIG_1(int id, Dir *r, int type) { LOCKED; return available(id, r, type, NULL); }

/* layer attributes; with a point: only where the layer covers it, plus the quadtree key at that level;
   with a box: only where the layer meets it */
static int info(int id, Dir *r, int type, const char *name, int o, const double *pt, int level, const double *box, const char *crs, const char *date, const char *dsid)
{
	Loader *l = ldr(id);
	Src *s;
	Layer *y;
	Crs c;
	if (!l) return E_NOTINIT;
	if (!(y = find_layer(l, type, name, o, date, dsid, &s))) return E_NOTFOUND;
	if (!req_crs(&s->crs, crs, &c)) return E_BADINPUT;
	char key[64] = "";
	if (pt) {
		double x = pt[0], yy = pt[1], b[4] = { y->ext[0], y->ext[1], y->ext[2], y->ext[3] };
		conv(&c, &s->crs, &x, &yy);
		if (!(x >= b[0] && x <= b[2] && yy >= b[1] && yy <= b[3])) return E_NOTFOUND;
		for (int i = 0; i < level && i < 63; i++) {
			double mx = (b[0] + b[2]) / 2, my = (b[1] + b[3]) / 2;
			key[i] = '0' + (x >= mx) + 2 * (yy < my);
			if (x >= mx) b[0] = mx; else b[2] = mx;
			if (yy < my) b[3] = my; else b[1] = my;
		}
	}
	if (box) {
		double b[4], q[8] = { y->ext[0], y->ext[1], y->ext[2], y->ext[1], y->ext[2], y->ext[3], y->ext[0], y->ext[3] };
		conv_box(&c, &s->crs, box, b);
		if (!quad_box(q, b)) return E_NOTFOUND;
	}
	send_ini(r, &y->ini);
	if (pt && level > 0 && CB(r, 0, AttrFn)) CB(r, 0, AttrFn)("qtreeKey", T_STRING, key);
	return OK;
}
#define INFO_ARGS int id, Dir *r, int type, const char *name, int o
API int CSharp_BDataLoader_GetDataInformation__SWIG_0(INFO_ARGS, const char *ds) { LOCKED; return info(id, r, type, name, o, NULL, 0, NULL, NULL, NULL, ds); }
API int CSharp_BDataLoader_GetDataInformation__SWIG_1(INFO_ARGS) { LOCKED; return info(id, r, type, name, o, NULL, 0, NULL, NULL, NULL, NULL); }
#define PT_ARGS INFO_ARGS, double x, double y, int level
#define PT (double[]){ x, y }
API int CSharp_BDataLoader_GetDataInformation__SWIG_2(PT_ARGS, const char *crs, const char *date, const char *ds) { LOCKED; return info(id, r, type, name, o, PT, level, NULL, crs, date, ds); }
API int CSharp_BDataLoader_GetDataInformation__SWIG_3(PT_ARGS, const char *crs, const char *date) { LOCKED; return info(id, r, type, name, o, PT, level, NULL, crs, date, NULL); }
API int CSharp_BDataLoader_GetDataInformation__SWIG_4(PT_ARGS, const char *crs) { LOCKED; return info(id, r, type, name, o, PT, level, NULL, crs, NULL, NULL); }
API int CSharp_BDataLoader_GetDataInformation__SWIG_5(PT_ARGS) { LOCKED; return info(id, r, type, name, o, PT, level, NULL, NULL, NULL, NULL); }
#define BOX_ARGS INFO_ARGS, double x0, double y0, double x1, double y1
#define BOX (double[]){ x0, y0, x1, y1 }
API int CSharp_BDataLoader_GetDataInformation__SWIG_6(BOX_ARGS, const char *crs, const char *date, const char *ds) { LOCKED; return info(id, r, type, name, o, NULL, 0, BOX, crs, date, ds); }
API int CSharp_BDataLoader_GetDataInformation__SWIG_7(BOX_ARGS, const char *crs, const char *date) { LOCKED; return info(id, r, type, name, o, NULL, 0, BOX, crs, date, NULL); }
API int CSharp_BDataLoader_GetDataInformation__SWIG_8(BOX_ARGS, const char *crs) { LOCKED; return info(id, r, type, name, o, NULL, 0, BOX, crs, NULL, NULL); }
API int CSharp_BDataLoader_GetDataInformation__SWIG_9(BOX_ARGS) { LOCKED; return info(id, r, type, name, o, NULL, 0, BOX, NULL, NULL, NULL); }

/* ---- ortho: quadtree tiles (base layer, overlay) and areas ---- */
static int tile(int id, Dir *ser, const char *key, const char *name, int o, const char *crs, const char *date, int type)
{
	Loader *l = ldr(id);
	Src *s;
	Layer *y;
	Crs c;
	double b[4];
	if (!l) return E_NOTINIT;
	if (!(y = find_layer(l, type, name, o, date, NULL, &s))) return E_NOTFOUND;
	if (!req_crs(&s->crs, crs, &c)) return E_BADINPUT;
	if (!y->img.px) return E_CORRUPT;
	conv_box(&s->crs, &c, y->ext, b);
	if (!qt_box(key, b)) return E_BADINPUT;
	return emit_ser(ser, y->img.c, 256, 256, render_ortho(y, &s->crs, &c, b, 256, 256));
}
#define TILE_ARGS int id, Dir *ser, const char *key, const char *name
API int CSharp_BDataLoader_LoadOrthoBaseLayer__SWIG_0(TILE_ARGS, int o, const char *crs, const char *date) { LOCKED; return tile(id, ser, key, name, o, crs, date, 3); }
API int CSharp_BDataLoader_LoadOrthoBaseLayer__SWIG_1(TILE_ARGS, int o, const char *crs) { LOCKED; return tile(id, ser, key, name, o, crs, NULL, 3); }
API int CSharp_BDataLoader_LoadOrthoBaseLayer__SWIG_2(TILE_ARGS, int o) { LOCKED; return tile(id, ser, key, name, o, NULL, NULL, 3); }
API int CSharp_BDataLoader_LoadOrthoBaseLayer__SWIG_3(TILE_ARGS) { LOCKED; return tile(id, ser, key, name, '*', NULL, NULL, 3); }
API int CSharp_BDataLoader_LoadOrthoOverlay__SWIG_0(TILE_ARGS, int o, const char *crs, const char *date) { LOCKED; return tile(id, ser, key, name, o, crs, date, 4); }
API int CSharp_BDataLoader_LoadOrthoOverlay__SWIG_1(TILE_ARGS, int o, const char *crs) { LOCKED; return tile(id, ser, key, name, o, crs, NULL, 4); }
API int CSharp_BDataLoader_LoadOrthoOverlay__SWIG_2(TILE_ARGS, int o) { LOCKED; return tile(id, ser, key, name, o, NULL, NULL, 4); }
API int CSharp_BDataLoader_LoadOrthoOverlay__SWIG_3(TILE_ARGS) { LOCKED; return tile(id, ser, key, name, '*', NULL, NULL, 4); }

/* the styles of a WMS-like request have no counterpart in a local mosaic */
static int ortho_area(int id, Dir *img, const double b[4], const char *crs, int w, int h, int o, const char *name, const char *date)
{
	Loader *l = ldr(id);
	Src *s;
	Layer *y;
	Crs c;
	if (!l) return E_NOTINIT;
	if (!(y = find_layer(l, 3, name, o, date, NULL, &s))) return E_NOTFOUND;
	if (!req_crs(&s->crs, crs, &c) || w <= 0 || h <= 0 || b[2] <= b[0] || b[3] <= b[1]) return E_BADINPUT;
	if (!y->img.px) return E_CORRUPT;
	return emit_img(img, y->img.c, w, h, render_ortho(y, &s->crs, &c, b, w, h));
}
#define OA_ARGS int id, Dir *img, double x0, double y0, double x1, double y1, const char *crs, int w, int h
API int CSharp_BDataLoader_LoadOrthoArea__SWIG_0(OA_ARGS, int o, const char *name, const char *styles, const char *date) { LOCKED; (void)styles; return ortho_area(id, img, BOX, crs, w, h, o, name, date); }
API int CSharp_BDataLoader_LoadOrthoArea__SWIG_1(OA_ARGS, int o, const char *name, const char *styles) { LOCKED; (void)styles; return ortho_area(id, img, BOX, crs, w, h, o, name, NULL); }
API int CSharp_BDataLoader_LoadOrthoArea__SWIG_2(OA_ARGS, int o, const char *name) { LOCKED; return ortho_area(id, img, BOX, crs, w, h, o, name, NULL); }
API int CSharp_BDataLoader_LoadOrthoArea__SWIG_3(OA_ARGS, int o) { LOCKED; return ortho_area(id, img, BOX, crs, w, h, o, NULL, NULL); }

/* ---- one discrete image ---- */
#define DISC(id) Disc *d = disc(id); if (!d) return E_NOTFOUND
API int CSharp_BDiscreteImage_Clone(int id) { LOCKED; DISC(id); d->refs++; return OK; }
API int CSharp_BDiscreteImage_Dispose(int id) { LOCKED; DISC(id); disc_release(id); return OK; }
API int CSharp_BDiscreteImage_LoadMetadata(int id) { LOCKED; DISC(id); return disc_read(d) ? OK : E_NOTFOUND; }
API int CSharp_BDiscreteImage_GetDataInformation(int id, Dir *r) { LOCKED; DISC(id); send_ini(r, &d->ini); return OK; }
API int CSharp_BDiscreteImage_LoadImageTile(int id, Dir *ser, int zoom, int x, int y, const char *overlay)
{
	LOCKED;
	DISC(id);
	Img tmp = { 0 };
	const Img *m = disc_layer(d, overlay, &tmp);
	if (!m) return E_NOTFOUND;
	double k = ldexp(1, zmax(m) - zoom);
	int w = (int)ceil(m->w / k) - x * 256, h = (int)ceil(m->h / k) - y * 256, r = E_NOTFOUND;
	w = w > 256 ? 256 : w; h = h > 256 ? 256 : h;
	if (zoom >= 0 && zoom <= zmax(m) && x >= 0 && y >= 0 && w > 0 && h > 0)
		r = emit_ser(ser, m->c, w, h, render_img(m, x * 256 * k, y * 256 * k, k, w, h));
	free(tmp.px);
	return r;
}
API int CSharp_BDiscreteImage_LoadThumbnail(int id, Dir *ser)
{
	LOCKED;
	DISC(id);
	if (!disc_pixels(d)) return E_CORRUPT;
	double k = fmax(1, fmax(d->img.w, d->img.h) / 128.0);
	int w = (int)ceil(d->img.w / k), h = (int)ceil(d->img.h / k);
	return emit_ser(ser, d->img.c, w, h, render_img(&d->img, 0, 0, k, w, h));
}
API int CSharp_BDiscreteImage_LoadImageArea(int id, Dir *img, double x, double y, const char *crs, int w, int h, int zoom, const char *overlay)
{
	LOCKED;
	DISC(id);
	return disc_area(d, img, x, y, crs, w, h, zoom, overlay);
}

static int inside(double u, double v, double cols, double rows) { return u > -1e-6 && v > -1e-6 && u < cols + 1e-6 && v < rows + 1e-6; }
/* pixel pairs to ground (BL_TO_WORLD), ground pairs to pixels, or (x, y, z) triples through the camera to pixels;
   a pixel outside the image gives BL_ERROR_NOT_ACCURATE */
API int CSharp_BDiscreteImage_TransformPoints(int id, Dir *r, const char *pts, int dir, const char *crs)
{
	LOCKED;
	DISC(id);
	Crs c;
	int n = 0, dim = dir == 2 ? 3 : 2, acc = 1;
	double *v = NULL, cols = ini_num(&d->ini, "ImageCols"), rows = ini_num(&d->ini, "ImageRows");
	for (char *e; pts && *pts; pts = *e ? e + 1 : e) {
		double t = strtod(pts, &e);
		if (e == pts) { free(v); return E_BADINPUT; }
		v = realloc(v, (n + 1) * sizeof *v); v[n++] = t;
	}
	if (n % dim || !req_crs(&d->crs, crs, &c)) { free(v); return E_BADINPUT; }
	char *out = malloc(n * 26 + 1), *o = out;
	*o = 0;
	for (int i = 0; i < n; i += dim) {
		double a = v[i], b = v[i + 1], x, y;
		if (dir == 0) {
			acc &= h_apply(d->H, a, b, &x, &y) && inside(a, b, cols, rows);
			conv(&d->crs, &c, &x, &y);
		} else {
			conv(&c, &d->crs, &a, &b);
			if (dir == 2) {
				double f = (d->cam[2] - d->elev) / (d->cam[2] - v[i + 2]);
				a = d->cam[0] + (a - d->cam[0]) * f; b = d->cam[1] + (b - d->cam[1]) * f;
			}
			acc &= h_apply(d->Hi, a, b, &x, &y) && inside(x, y, cols, rows);
		}
		o += sprintf(o, dim == 3 ? "%.17g;%.17g;%.17g;" : "%.17g;%.17g;", x, y, dim == 3 ? v[i + 2] : 0);
	}
	if (o > out) o[-1] = 0;
	if (CB(r, 0, AttrFn)) CB(r, 0, AttrFn)("points", T_FLOAT64, n ? out : "%2");
	free(out); free(v);
	return acc ? OK : E_NOTACCURATE;
}

/* ---- measurements on the ground plane of a discrete image, from pixels ---- */
static void gpt(const Disc *d, double u, double v, double g[3]) { h_apply(d->H, u, v, &g[0], &g[1]); g[2] = terrain_z(d, g[0], g[1]); }
/* the wrapper passes the number of doubles (two per pixel) */
API int CSharp_BDiscreteImage_CalculateArea(int id, double *out, int n, const double *px)
{
	LOCKED;
	DISC(id);
	double a = 0, o[3], p[3], q[3];
	if ((n /= 2) < 3) return E_BADINPUT;
	gpt(d, px[0], px[1], o);
	for (int i = 0; i < n; i++) {
		gpt(d, px[2 * i], px[2 * i + 1], p); gpt(d, px[2 * ((i + 1) % n)], px[2 * ((i + 1) % n) + 1], q);
		a += (p[0] - o[0]) * (q[1] - o[1]) - (q[0] - o[0]) * (p[1] - o[1]);
	}
	*out = fabs(a) / 2;
	return OK;
}
API int CSharp_BDiscreteImage_CalculateLength(int id, double *out, int n, const double *px)
{
	LOCKED;
	DISC(id);
	double len = 0, p[3], q[3];
	if ((n /= 2) < 2) return E_BADINPUT;
	for (int i = 0; i + 1 < n; i++) {
		gpt(d, px[2 * i], px[2 * i + 1], p); gpt(d, px[2 * i + 2], px[2 * i + 3], q);
		len += hypot(q[0] - p[0], q[1] - p[1]);
	}
	*out = len;
	return OK;
}
/* base pixel on the ground, top pixel on the vertical above it, seen from the camera */
API int CSharp_BDiscreteImage_CalculateHeight(int id, double *out, double x1, double y1, double x2, double y2)
{
	LOCKED;
	DISC(id);
	double b[3], t[3], *c = d->cam;
	gpt(d, x1, y1, b); gpt(d, x2, y2, t);
	double dx = t[0] - c[0], dy = t[1] - c[1], dd = dx * dx + dy * dy;
	if (!(c[2] > b[2]) || dd == 0) return E_NOTACCURATE;
	*out = (c[2] - b[2]) * (1 - ((b[0] - c[0]) * dx + (b[1] - c[1]) * dy) / dd);
	return OK;
}
API int CSharp_BDiscreteImage_CalculateBearing(int id, double *out, double x1, double y1, double x2, double y2)
{
	LOCKED;
	DISC(id);
	double p[3], q[3];
	gpt(d, x1, y1, p); gpt(d, x2, y2, q);
	*out = fmod(atan2(q[0] - p[0], q[1] - p[1]) / D2R + 360, 360);
	return OK;
}
API int CSharp_BDiscreteImage_CalculateElevation(int id, double *out, double x, double y)
{
	LOCKED;
	DISC(id);
	double p[3];
	gpt(d, x, y, p);
	*out = p[2];
	return OK;
}
/* the angle (degrees) between the ray through the pixel and the ground: the view a height is measured under */
API int CSharp_BDiscreteImage_CalculateHeightMeasuringAngle(int id, double *out, double x, double y)
{
	LOCKED;
	DISC(id);
	double p[3];
	gpt(d, x, y, p);
	*out = atan2(d->cam[2] - p[2], hypot(p[0] - d->cam[0], p[1] - d->cam[1])) / D2R;
	return OK;
}
/* 11 points along the ground between two pixels (the wrapper's buffer), their 3D length */
API int CSharp_BDiscreteImage_CalculateGroundLength(int id, double *len, int *np, double *pts, double x0, double y0, double x1, double y1)
{
	LOCKED;
	DISC(id);
	double a[3], b[3], prev[3] = { 0 };
	gpt(d, x0, y0, a); gpt(d, x1, y1, b);
	*len = 0;
	for (int i = 0; i < 11; i++) {
		double p[3] = { a[0] + (b[0] - a[0]) * i / 10, a[1] + (b[1] - a[1]) * i / 10 };
		p[2] = terrain_z(d, p[0], p[1]);
		if (i) *len += sqrt((p[0] - prev[0]) * (p[0] - prev[0]) + (p[1] - prev[1]) * (p[1] - prev[1]) + (p[2] - prev[2]) * (p[2] - prev[2]));
		pts[2 * i] = p[0]; pts[2 * i + 1] = p[1];
		memcpy(prev, p, sizeof p);
	}
	*np = 11;
	return OK;
}

/* ---- metadata getters: the fields of <ID>.ini ---- */
static const char *field(int id, const char *k) { Disc *d = disc(id); return d ? ini_get(&d->ini, k) : NULL; }
#define GETD(N) API double CSharp_BDiscreteImage_Get##N(int id) { LOCKED; const char *v = field(id, #N); return v ? atof(v) : NAN; }
#define GETI(N) API int CSharp_BDiscreteImage_Get##N(int id) { LOCKED; const char *v = field(id, #N); return v ? atoi(v) : 0; }
#define GETS(N, K) API char *CSharp_BDiscreteImage_Get##N(int id) { LOCKED; const char *v = field(id, K); return strdup(v ? v : ""); }
GETS(Id, "ID") GETS(LibCode, "LibCode") GETS(LibCodeExtension, "LibCodeExtension") GETS(QTreeKey, "QTreeKey")
GETS(Date, "Date") GETS(ImageNameOrg, "ImageNameOrg")
GETD(CenterLat) GETD(CenterLon) GETD(GSD) GETD(ULx) GETD(ULy) GETD(URx) GETD(URy) GETD(LLx) GETD(LLy) GETD(LRx) GETD(LRy)
GETD(CameraLat) GETD(CameraLon) GETD(Bearing) GETD(Roll) GETD(Declin) GETD(Alt) GETD(Elevation) GETD(FPx) GETD(FPy)
GETD(FocalLen) GETD(K1) GETD(K2) GETD(K3) GETD(PPx) GETD(PPy) GETD(Omega) GETD(Phi) GETD(Kappa)
GETD(Ext0) GETD(Ext1) GETD(Ext2) GETD(Ext3) GETD(Ext4) GETD(Ext5) GETD(Ext6) GETD(Ext7) GETD(Ext8)
GETD(RMSx) GETD(RMSy) GETD(RMSz) GETD(RMSo) GETD(RMSp) GETD(RMSk)
GETI(ImageRows) GETI(ImageCols) GETI(PFLID) GETI(PFLHCOV) GETI(PFLVCOV) GETI(PFLINTVL) GETI(FLAGS) GETI(UtmZone)
GETI(UtmNorth) GETI(FlightLine) GETI(ShootId)
API int CSharp_BDiscreteImage_GetOrientation(int id) { LOCKED; const char *v = field(id, "Orientation"); return v ? v[0] : '*'; }
API char CSharp_BDiscreteImage_GetCamera(int id) { LOCKED; const char *v = field(id, "Camera"); return v ? v[0] : 0; }
API double CSharp_BDiscreteImage_GetSelectedPixelX(int id) { LOCKED; Disc *d = disc(id); return d ? d->selx : NAN; }
API double CSharp_BDiscreteImage_GetSelectedPixelY(int id) { LOCKED; Disc *d = disc(id); return d ? d->sely : NAN; }

/* ---- licences: each file is read and its attributes reported, then refused; none is ever held ---- */
API int CSharp_BDataLoader_AddLicenseFile(const char *path, Dir *r)
{
	LOCKED;
	Ini ini = { 0 };
	char today[16];
	time_t now = time(NULL);
	if (!path || !ini_load(&ini, path)) return E_NOTFOUND;
	send_ini(r, &ini);
	strftime(today, sizeof today, "%Y-%m-%d", gmtime(&now));
	const char *exp = ini_get(&ini, "expires");
	int e = exp && strcmp(exp, today) < 0 ? E_EXPIRED : E_NOTLICENSED;
	ini_free(&ini);
	notify(3, 0, e == E_EXPIRED ? "Licence refused: expired" : "Licence refused: not licensed");
	return e;
}
API int CSharp_RemoveLicenseFile(const char *name) { (void)name; return E_NOTFOUND; }
API int CSharp_ClearAllLicenses(void) { return OK; }
API char *CSharp_GetLicense(unsigned i) { (void)i; return NULL; }
API int CSharp_ConfigureProxy(Dir *p) { LOCKED; proxy = p; return OK; }

/* ---- terrain: DTM tiles of the quadtree over the layer extent, elevation and ground length at world points ---- */
typedef void (*Init2Fn)(int, int);
typedef void *(*PtrFn)(void);
static int load_dtm(int id, Dir *g, const char *key, const char *name, const char *crs)
{
	Loader *l = ldr(id);
	Src *s;
	Layer *y;
	Crs c;
	double b[4];
	if (!l) return E_NOTINIT;
	if (!(y = find_layer(l, 6, name, '*', NULL, NULL, &s))) return E_NOTFOUND;
	if (!req_crs(&s->crs, crs, &c)) return E_BADINPUT;
	if (!y->v) return E_CORRUPT;
	conv_box(&s->crs, &c, y->ext, b);
	if (!qt_box(key, b)) return E_BADINPUT;
	int n = y->w;   /* samples per row and rows; the tile's ground width in metres as its covering */
	if (CB(g, 0, Init2Fn)) CB(g, 0, Init2Fn)(n, (int)lround((y->ext[2] - y->ext[0]) / ldexp(1, key ? strlen(key) : 0)));
	for (int j = 0; j < n; j++) {
		int *row = CB(g, 1, PtrFn) ? CB(g, 1, PtrFn)() : NULL;
		for (int i = 0; row && i < n; i++) {
			double x = b[0] + (i + 0.5) * (b[2] - b[0]) / n, yy = b[3] - (j + 0.5) * (b[3] - b[1]) / n;
			conv(&c, &s->crs, &x, &yy);
			double z = dtm_at(y, x, yy);
			row[i] = isnan(z) ? INT_MIN : (int)lround(z * (1 << 20));
		}
		if (CB(g, 2, VoidFn)) CB(g, 2, VoidFn)();
	}
	return OK;
}
API int CSharp_BDataLoader_LoadDTM__SWIG_1(int id, Dir *g, const char *key, const char *name, const char *crs) { LOCKED; return load_dtm(id, g, key, name, crs); }
API int CSharp_BDataLoader_LoadDTM__SWIG_2(int id, Dir *g, const char *key, const char *name) { LOCKED; return load_dtm(id, g, key, name, NULL); }
/* height at (x, y) in crs c from the first terrain layer that covers it */
static int dtm_z(Loader *l, const Crs *c, double x, double y, double *z)
{
	for (int i = 0; i < l->nsrc; i++)
		for (int j = 0; j < l->src[i]->nlay; j++) {
			double a = x, b = y;
			if (l->src[i]->lay[j].type != 6) continue;
			conv(c, &l->src[i]->crs, &a, &b);
			if (!isnan(*z = dtm_at(&l->src[i]->lay[j], a, b))) { used(l, l->src[i]->name); return 1; }
		}
	return 0;
}
static int elevation(int id, double *out, double x, double y, const char *crs)
{
	Loader *l = ldr(id);
	Crs c;
	if (!l) return E_NOTINIT;
	if (!l->nsrc) return E_NOTFOUND;
	if (!req_crs(&l->src[0]->crs, crs, &c)) return E_BADINPUT;
	return dtm_z(l, &c, x, y, out) ? OK : E_NOTFOUND;
}
API int CSharp_BDataLoader_CalculateElevation__SWIG_0(int id, double *out, double x, double y, const char *crs) { LOCKED; return elevation(id, out, x, y, crs); }
API int CSharp_BDataLoader_CalculateElevation__SWIG_1(int id, double *out, double x, double y) { LOCKED; return elevation(id, out, x, y, NULL); }
/* 3D length over the terrain along the straight line (100 steps, metres of the first source), 11 profile points */
static int ground_length(int id, double *len, int *np, double *pts, double x0, double y0, double x1, double y1, const char *crs)
{
	Loader *l = ldr(id);
	Crs c;
	double prev[3] = { 0 };
	if (!l) return E_NOTINIT;
	if (!l->nsrc) return E_NOTFOUND;
	if (!req_crs(&l->src[0]->crs, crs, &c)) return E_BADINPUT;
	*len = 0;
	for (int i = 0; i <= 100; i++) {
		double p[3] = { x0 + (x1 - x0) * i / 100, y0 + (y1 - y0) * i / 100 };
		if (!dtm_z(l, &c, p[0], p[1], &p[2])) return E_NOTFOUND;
		if (i % 10 == 0) { pts[i / 5] = p[0]; pts[i / 5 + 1] = p[1]; }
		conv(&c, &l->src[0]->crs, &p[0], &p[1]);
		if (i) *len += sqrt((p[0] - prev[0]) * (p[0] - prev[0]) + (p[1] - prev[1]) * (p[1] - prev[1]) + (p[2] - prev[2]) * (p[2] - prev[2]));
		memcpy(prev, p, sizeof p);
	}
	*np = 11;
	return OK;
}
API int CSharp_BDataLoader_CalculateGroundLength__SWIG_0(int id, double *len, int *np, double *pts, double x0, double y0, double x1, double y1, const char *crs)
{ LOCKED; return ground_length(id, len, np, pts, x0, y0, x1, y1, crs); }
API int CSharp_BDataLoader_CalculateGroundLength__SWIG_1(int id, double *len, int *np, double *pts, double x0, double y0, double x1, double y1)
{ LOCKED; return ground_length(id, len, np, pts, x0, y0, x1, y1, NULL); }

/* ---- LiDAR: the points of a quadtree tile, a circle (radius in metres of the source) or a polygon, x and y in the crs asked ---- */
#define LGET(N, T, I) API T CSharp_PrilaZoLiDARPoint_##N##_get(const double *p) { return (T)p[I]; }
LGET(x, double, 0) LGET(y, double, 1) LGET(z, double, 2) LGET(have_dz, int, 3) LGET(dz, double, 4) LGET(intensity, int, 5)
LGET(currentReturn, u8, 6) LGET(numReturnsOfGivenPulse, u8, 7) LGET(scanDirectionFlag, int, 8) LGET(isEdgeOfFlightLine, int, 9)
LGET(classification, int, 10) LGET(synthetic, int, 11) LGET(keyPoint, int, 12) LGET(withheld, int, 13) LGET(have_RGB, int, 14)
LGET(R, u8, 15) LGET(G, u8, 16) LGET(B, u8, 17)
typedef void (*PointFn)(double *);
static int lidar(int id, Dir *r, const char *key, const double *v, int n, const char *name, const char *crs, const char *date)
{
	Loader *l = ldr(id);
	Src *s;
	Layer *y;
	Crs c;
	double b[4], *poly = NULL;
	int found = 0;
	if (!l) return E_NOTINIT;
	if (!(y = find_layer(l, 8, name, '*', date, NULL, &s))) return E_NOTFOUND;
	if (!req_crs(&s->crs, crs, &c) || (!key && (!v || n == 2 || n < 0))) return E_BADINPUT;
	if (key) { conv_box(&s->crs, &c, y->ext, b); if (!qt_box(key, b)) return E_BADINPUT; }
	poly = malloc(sizeof(double) * 2 * (n > 0 ? n : 1));
	for (int i = 0; i < (n > 0 ? n : 1) && v; i++) { poly[2 * i] = v[2 * i]; poly[2 * i + 1] = v[2 * i + 1]; conv(&c, &s->crs, &poly[2 * i], &poly[2 * i + 1]); }
	for (int i = 0; i < y->nv; i++) {
		double q[18];
		memcpy(q, y->v + 18 * i, sizeof q);
		if (n > 0 ? !in_poly(poly, n, q[0], q[1]) : !key && hypot(q[0] - poly[0], q[1] - poly[1]) > v[2]) continue;
		conv(&s->crs, &c, &q[0], &q[1]);
		if (key && !(q[0] >= b[0] && q[0] <= b[2] && q[1] >= b[1] && q[1] <= b[3])) continue;
		found++;
		if (CB(r, 0, PointFn)) CB(r, 0, PointFn)(q);
	}
	free(poly);
	return found ? OK : E_NOTFOUND;
}
#define TILE_L int id, Dir *r, const char *key, const char *name
API int CSharp_BDataLoader_LoadLiDAR__SWIG_0(TILE_L, const char *crs, const char *date) { LOCKED; return lidar(id, r, key ? key : "", NULL, 0, name, crs, date); }
API int CSharp_BDataLoader_LoadLiDAR__SWIG_1(TILE_L, const char *crs) { LOCKED; return lidar(id, r, key ? key : "", NULL, 0, name, crs, NULL); }
API int CSharp_BDataLoader_LoadLiDAR__SWIG_2(TILE_L) { LOCKED; return lidar(id, r, key ? key : "", NULL, 0, name, NULL, NULL); }
#define CIRCLE_L int id, Dir *r, double x, double y, double rad, const char *name
#define CIRCLE (double[]){ x, y, rad }
API int CSharp_BDataLoader_LoadLiDARArea__SWIG_4(CIRCLE_L, const char *crs, const char *date) { LOCKED; return lidar(id, r, NULL, CIRCLE, 0, name, crs, date); }
API int CSharp_BDataLoader_LoadLiDARArea__SWIG_5(CIRCLE_L, const char *crs) { LOCKED; return lidar(id, r, NULL, CIRCLE, 0, name, crs, NULL); }
API int CSharp_BDataLoader_LoadLiDARArea__SWIG_6(CIRCLE_L) { LOCKED; return lidar(id, r, NULL, CIRCLE, 0, name, NULL, NULL); }
/* a polygon of fewer than 3 points is bad input */
#define POLY_L int id, Dir *r, int n, const double *v, const char *name
API int CSharp_BDataLoader_LoadLiDARArea__SWIG_0(POLY_L, const char *crs, const char *date) { LOCKED; return lidar(id, r, NULL, v, n < 3 ? 2 : n, name, crs, date); }
API int CSharp_BDataLoader_LoadLiDARArea__SWIG_1(POLY_L, const char *crs) { LOCKED; return lidar(id, r, NULL, v, n < 3 ? 2 : n, name, crs, NULL); }
API int CSharp_BDataLoader_LoadLiDARArea__SWIG_2(POLY_L) { LOCKED; return lidar(id, r, NULL, v, n < 3 ? 2 : n, name, NULL, NULL); }

/* ---- 3D models: a texture loader is a counted reference to a texture file (one resolution: quality is not used);
   counted without the lock, as the finalizer thread drops references ---- */
typedef struct { int refs; char *path; } Tex;
API Tex *CSharp_NatTextureLoaderReceiver_Clone(Tex *t) { if (t) __atomic_add_fetch(&t->refs, 1, __ATOMIC_SEQ_CST); return t; }
API void CSharp_delete_NatTextureLoaderReceiver(Tex *t) { if (t && __atomic_sub_fetch(&t->refs, 1, __ATOMIC_SEQ_CST) == 0) { free(t->path); free(t); } }
API int CSharp_NatTextureLoaderReceiver_LoadTexture__SWIG_0(Tex *t, Dir *img, int quality)
{
	LOCKED;
	Img m = { 0 };
	(void)quality;
	if (!t || !img_load(&m, t->path)) return E_NOTFOUND;
	return emit_img(img, m.c, m.w, m.h, m.px);
}
/* FNV-1a of the texture file: equal textures share a hash */
API char *CSharp_NatTextureLoaderReceiver_HashCode(Tex *t)
{
	LOCKED;
	unsigned long long h = 14695981039346656037ULL;
	char buf[17];
	int ch;
	FILE *f = t ? fopen(t->path, "rb") : NULL;
	if (!f) return NULL;
	while ((ch = fgetc(f)) != EOF) h = (h ^ (u8)ch) * 1099511628211ULL;
	fclose(f);
	snprintf(buf, sizeof buf, "%016llx", h);
	return strdup(buf);
}
API int CSharp_NatTextureLoaderReceiver_Multiresolution(Tex *t) { (void)t; return 0; }

/* the model of a layer, when the quadtree tile holds its first building's base point; coordinates in the crs asked */
typedef void (*MInitFn)(int, int, const char *);
typedef void (*MAttrFn)(int, int, const char *);
typedef void (*MeshInitFn)(int, Tex *);
typedef struct { char *tex; int s0, ns; } Mesh;
typedef struct { int part, nc, rgb[4], t0, nt; } Shape;
static int fixed32(double v) { return (int)lround(v * (1 << 20)); }
static int load_model(int id, Dir *r, const char *key, const char *name, const char *crs)
{
	Loader *l = ldr(id);
	Src *s;
	Layer *y;
	Crs c;
	double b[4], *v = NULL, base[3] = { NAN, NAN, NAN };
	int nv = 0, nt = 0, nm = 0, ns = 0, *t = NULL, ok = 1;
	Mesh *m = NULL;
	Shape *sh = NULL;
	char line[512], w[256], *ids = NULL, *bases = NULL;
	size_t len;
	if (!l) return E_NOTINIT;
	if (!(y = find_layer(l, 5, name, '*', NULL, NULL, &s))) return E_NOTFOUND;
	if (!req_crs(&s->crs, crs, &c)) return E_BADINPUT;
	conv_box(&s->crs, &c, y->ext, b);
	if (!qt_box(key, b)) return E_BADINPUT;
	char *p = cat(y->dir, "/model.txt", "");
	FILE *f = fopen(p, "r"), *fi = open_memstream(&ids, &len), *fb = open_memstream(&bases, &len);
	free(p);
	while (f && fgets(line, sizeof line, f)) {
		double a[5];
		int k[5] = { 0, 0, 0, 0, 255 }, n;
		if (sscanf(line, "v %lf %lf %lf %lf %lf", &a[0], &a[1], &a[2], &a[3], &a[4]) == 5) {
			conv(&s->crs, &c, &a[0], &a[1]);
			v = realloc(v, (nv + 1) * sizeof a); memcpy(v + 5 * nv++, a, sizeof a);
		} else if (sscanf(line, "t %d %d %d", &k[0], &k[1], &k[2]) == 3 && ns) {
			ok &= k[0] >= 0 && k[1] >= 0 && k[2] >= 0;
			t = realloc(t, (nt + 1) * 3 * sizeof *t); memcpy(t + 3 * nt++, k, 3 * sizeof *t); sh[ns - 1].nt++;
		} else if ((n = sscanf(line, "shape %255s %d %d %d %d", w, &k[0], &k[1], &k[2], &k[4])) >= 4 && nm) {
			sh = realloc(sh, (ns + 1) * sizeof *sh);
			sh[ns++] = (Shape){ w[0], n - 1, { k[0], k[1], k[2], k[4] }, nt, 0 }; m[nm - 1].ns++;
		} else if (sscanf(line, "mesh %255s", w) == 1) {
			m = realloc(m, (nm + 1) * sizeof *m);
			m[nm++] = (Mesh){ strcmp(w, "-") ? cat(y->dir, "/", w) : NULL, ns, 0 };
		} else if (sscanf(line, "building %255s %lf %lf %lf", w, &a[0], &a[1], &a[2]) == 4) {
			conv(&s->crs, &c, &a[0], &a[1]);
			if (isnan(base[0])) memcpy(base, a, sizeof base);
			fprintf(fi, "%s%s", ftell(fi) ? ";" : "", w);
			fprintf(fb, "%s%.17g;%.17g;%.17g", ftell(fb) ? ";" : "", a[0], a[1], a[2]);
		}
	}
	fclose(fi); fclose(fb);
	for (int i = 0; i < 3 * nt; i++) ok &= t[i] < nv;
	int e = !f || !ok || isnan(base[0]) ? E_CORRUPT : base[0] >= b[0] && base[0] <= b[2] && base[1] >= b[1] && base[1] <= b[3] ? OK : E_NOTFOUND;
	if (f) fclose(f);
	if (e == OK) {
		char off[80], col[64], part[8];
		snprintf(off, sizeof off, "%.17g;%.17g;%.17g", base[0], base[1], base[2]);
		if (CB(r, 0, MInitFn)) CB(r, 0, MInitFn)(nm, nv, off);
		if (CB(r, 1, MAttrFn)) { CB(r, 1, MAttrFn)(0, T_STRING, ids); CB(r, 1, MAttrFn)(1, T_FLOAT64, bases); }
		int *a = CB(r, 2, PtrFn) ? CB(r, 2, PtrFn)() : NULL;
		for (int i = 0; a && i < 3 * nv; i++) a[i] = fixed32(v[5 * (i / 3) + i % 3] - base[i % 3]);
		if (CB(r, 3, VoidFn)) CB(r, 3, VoidFn)();
		a = CB(r, 4, PtrFn) ? CB(r, 4, PtrFn)() : NULL;
		for (int i = 0; a && i < 2 * nv; i++) a[i] = fixed32(v[5 * (i / 2) + 3 + i % 2]);
		if (CB(r, 5, VoidFn)) CB(r, 5, VoidFn)();
		for (int i = 0; i < nm; i++) {
			Dir *md = CB(r, 6, PtrFn) ? CB(r, 6, PtrFn)() : NULL;
			Tex *tx = NULL;
			if (m[i].tex) { tx = calloc(1, sizeof *tx); tx->refs = 1; tx->path = strdup(m[i].tex); }
			if (CB(md, 0, MeshInitFn)) CB(md, 0, MeshInitFn)(m[i].ns, tx);
			for (int j = m[i].s0; j < m[i].s0 + m[i].ns; j++) {
				Shape *q = &sh[j];
				Dir *sd = CB(md, 1, PtrFn) ? CB(md, 1, PtrFn)() : NULL;
				snprintf(col, sizeof col, q->nc > 3 ? "%d;%d;%d;%d" : "%d;%d;%d", q->rgb[0], q->rgb[1], q->rgb[2], q->rgb[3]);
				snprintf(part, sizeof part, "%d", q->part);
				if (CB(sd, 0, MInitFn)) CB(sd, 0, MInitFn)(0, 3 * q->nt, col);
				if (CB(sd, 1, MAttrFn)) CB(sd, 1, MAttrFn)(1, 0, part);   /* building part type, uint8 */
				int *ix = CB(sd, 2, PtrFn) ? CB(sd, 2, PtrFn)() : NULL;
				if (ix) memcpy(ix, t + 3 * q->t0, 3 * q->nt * sizeof *t);
				if (CB(md, 2, VoidFn)) CB(md, 2, VoidFn)();
			}
			CSharp_delete_NatTextureLoaderReceiver(tx);
			if (CB(r, 7, VoidFn)) CB(r, 7, VoidFn)();
		}
	}
	for (int i = 0; i < nm; i++) free(m[i].tex);
	free(v); free(t); free(m); free(sh); free(ids); free(bases);
	return e;
}
API int CSharp_BDataLoader_LoadModel__SWIG_1(int id, Dir *r, const char *key, const char *name, const char *crs) { LOCKED; return load_model(id, r, key, name, crs); }
API int CSharp_BDataLoader_LoadModel__SWIG_2(int id, Dir *r, const char *key, const char *name) { LOCKED; return load_model(id, r, key, name, NULL); }
API int CSharp_BDataLoader_LoadModel__SWIG_3(int id, Dir *r, const char *key) { LOCKED; return load_model(id, r, key, NULL, NULL); }

/* ---- geocoding from the gazetteer of each source: places whose name holds the text, or the nearest place of a level ---- */
typedef struct { char name[128]; int level; double x, y; const Src *s; } Place;
static int places(const Loader *l, Place **out)
{
	int n = 0;
	*out = NULL;
	for (int i = 0; i < l->nsrc; i++) {
		char *p = cat(l->src[i]->name, "/gazetteer.txt", ""), line[512];
		FILE *f = fopen(p, "r");
		free(p);
		while (f && fgets(line, sizeof line, f)) {
			Place q = { .s = l->src[i] };
			if (sscanf(line, "%127[^;\n];%d;%lf;%lf", q.name, &q.level, &q.x, &q.y) != 4) continue;
			*out = realloc(*out, (n + 1) * sizeof q); (*out)[n++] = q;
		}
		if (f) fclose(f);
	}
	return n;
}
/* attributes name, level, x, y (source crs), lat, lon: one value per place */
static void send_places(Dir *r, const Place *p, int n)
{
	static const char *K[] = { "name", "level", "x", "y", "lat", "lon" };
	for (int k = 0; k < 6; k++) {
		char *buf;
		size_t len;
		FILE *ms = open_memstream(&buf, &len);
		for (int i = 0; i < n; i++) {
			double ll[2];
			to_ll(&p[i].s->crs, p[i].x, p[i].y, &ll[0], &ll[1]);
			if (i) fputc(';', ms);
			if (k == 0) fputs(p[i].name, ms); else if (k == 1) fprintf(ms, "%d", p[i].level);
			else fprintf(ms, "%.10g", k == 2 ? p[i].x : k == 3 ? p[i].y : ll[k - 4]);
		}
		fclose(ms);
		str_attr(r, K[k], k == 0 ? T_STRING : k == 1 ? T_INT32 : T_FLOAT64, buf);
		free(buf);
	}
}
API int CSharp_BDataLoader_PerformGeoCoding__SWIG_1(int id, Dir *r, const char *text)
{
	LOCKED;
	Loader *l = ldr(id);
	Place *p;
	int n, k = 0;
	if (!l) return E_NOTINIT;
	if (!text || !*text) return E_BADINPUT;
	n = places(l, &p);
	for (int i = 0; i < n; i++) if (strcasestr(p[i].name, text)) p[k++] = p[i];
	if (k) { used(l, p[0].s->name); send_places(r, p, k); }
	free(p);
	return k ? OK : E_NOTFOUND;
}
API int CSharp_BDataLoader_PerformReverseGeocoding__SWIG_1(int id, Dir *r, double x, double y, int level)
{
	LOCKED;
	Loader *l = ldr(id);
	Place *p;
	int n, best = -1;
	if (!l) return E_NOTINIT;
	n = places(l, &p);
	for (int i = 0; i < n; i++)
		if (p[i].level == level && (best < 0 || hypot(p[i].x - x, p[i].y - y) < hypot(p[best].x - x, p[best].y - y))) best = i;
	if (best >= 0) { used(l, p[best].s->name); send_places(r, p + best, 1); }
	free(p);
	return best >= 0 ? OK : E_NOTFOUND;
}
