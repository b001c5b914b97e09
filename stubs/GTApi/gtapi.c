/*
 * Stands for the GT printer SDKs: GT3Api.dll and the GTX4, GTXpro, GTX6 and GTX6SP SDKs
 * (App.config maps their names to this library). Only the entry points the program calls.
 * ACCULINE_PRINTERS lists the printers, comma-separated; "GTX4:Name" lists Name under that
 * model's SDK, a name with no model is a GT3 printer. Each job is written into
 * ACCULINE_PRINT_DIR as jobN.ppm: the platen's width at print resolution, from its top down to
 * the last row printed. ACCULINE_PRINTER_OPTIONS holds what the options dialog would choose,
 * e.g. "platen=2,resolution=0,ink=1".
 * Codes: -1 no such printer, -2 options not supported, -3 image file unreadable, -4 job file
 * not writable.
 * Also stands for the three user32.dll calls that bring a running copy's window to the front
 * (App.config maps user32.dll here too): no other program's window can be reached here, so
 * each answers no (0).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#pragma pack(push, 1)
typedef struct {	/* GTOPTION, as the program marshals it (BOOL is 4 bytes) */
	char szFileName[260];
	int32_t uiCopies;
	uint8_t byMachineMode;
	char szJobComment[31];
	char szJobName[64];
	uint8_t byPlatenSize, byResolution, byInk, byInkVolume, byHighlight, byMask;
	int32_t bBlackInk, bCMYGray, bMultiple, bTransColor, colorTrans;
	uint8_t byTolerance, byChoke;
	int32_t bPause;
	uint8_t bySaturation, byContrast, byTransLayer;
	char szTransFile[260];
	int32_t bUniPrint, bReserved;
	uint8_t byBrightness;
} GTOPTION;
#pragma pack(pop)

typedef struct { int32_t cx, cy; } GTSIZE;
typedef struct { int32_t left, top, right, bottom; } GTRECT;
typedef int32_t (*EnumProc)(const char *name);
typedef struct { FILE *file; int width, dpi, rows; } Job;

static const int platenWidth[] = { 14, 10, 7, 16 };	/* inches, by platen code */

/* With proc, calls it with each printer of model; else tells whether name is listed. */
static int printers(const char *model, EnumProc proc, const char *name)
{
	char list[4096];
	snprintf(list, sizeof list, "%s", getenv("ACCULINE_PRINTERS") ? getenv("ACCULINE_PRINTERS") : "");
	for (char *entry = strtok(list, ","); entry; entry = strtok(NULL, ",")) {
		char *colon = strchr(entry, ':');
		char *printer = colon ? colon + 1 : entry;
		if (colon) *colon = 0;
		if (!proc && strcmp(printer, name) == 0) return 1;
		if (proc && strcmp(colon ? entry : "GT3", model) == 0 && !proc(printer)) break;
	}
	return 0;
}

static void utf8(const uint16_t *s, char *out, size_t size)
{
	size_t n = 0;
	for (; *s && n + 4 < size; s++) {
		if (*s < 0x80) out[n++] = *s;
		else if (*s < 0x800) { out[n++] = 0xC0 | *s >> 6; out[n++] = 0x80 | (*s & 0x3F); }
		else { out[n++] = 0xE0 | *s >> 12; out[n++] = 0x80 | (*s >> 6 & 0x3F); out[n++] = 0x80 | (*s & 0x3F); }
	}
	out[n] = 0;
}

#define MODEL(m) \
	int m##CheckStatus(void) { return 0; } \
	int m##EnumPrinters(EnumProc proc) { return printers(#m, proc, NULL); }
MODEL(GT3) MODEL(GTX4) MODEL(GTXpro) MODEL(GTX6) MODEL(GTX6SP)

int GT3CheckOption(GTOPTION option)
{
	return option.byPlatenSize < 4 && option.byResolution < 2 ? 0 : -2;
}

int GT3ConfigOption(void *hWnd, GTOPTION *option)
{
	const char *s = getenv("ACCULINE_PRINTER_OPTIONS");
	char key[32];
	int value, n;
	while (s && sscanf(s, " %31[^=]=%d%n", key, &value, &n) == 2) {
		if (!strcmp(key, "platen")) option->byPlatenSize = value;
		if (!strcmp(key, "resolution")) option->byResolution = value;
		if (!strcmp(key, "ink")) option->byInk = value;
		s += n + (s[n] == ',');
	}
	return GT3CheckOption(*option);
}

int GT3OpenPrinter(Job **handle, const uint16_t *szPrinter, GTOPTION option)
{
	char name[1024], path[4096];
	const char *dir = getenv("ACCULINE_PRINT_DIR");
	FILE *file;
	utf8(szPrinter, name, sizeof name);
	if (!printers(NULL, NULL, name)) return -1;
	if (GT3CheckOption(option) < 0) return -2;
	for (int n = 1; ; n++) {
		snprintf(path, sizeof path, "%s/job%d.ppm", dir ? dir : ".", n);
		if (!(file = fopen(path, "r"))) break;
		fclose(file);
	}
	if (!(file = fopen(path, "wb"))) return -4;
	Job *job = calloc(1, sizeof *job);
	job->file = file;
	job->dpi = option.byResolution ? 1200 : 600;	/* as the print functions count rows */
	job->width = platenWidth[option.byPlatenSize] * job->dpi;
	fprintf(file, "P6\n%10d %10d\n255\n", 0, 0);	/* written again on close */
	*handle = job;
	return 0;
}

/* A band of size.cy rows starting at platen row y, 24-bit BGR, as wide as the platen. */
int GT3ProcessImage(Job *job, GTSIZE size, const uint8_t *bits, int y)
{
	uint8_t *row = malloc(job->width * 3);
	memset(row, 255, job->width * 3);
	for (; job->rows < y; job->rows++) fwrite(row, 3, job->width, job->file);
	for (int r = 0; r < size.cy; r++, job->rows++) {
		for (int x = 0; x < job->width; x++) {
			const uint8_t *p = bits + ((size_t)r * size.cx + x) * 3;
			row[x * 3] = p[2]; row[x * 3 + 1] = p[1]; row[x * 3 + 2] = p[0];
		}
		fwrite(row, 3, job->width, job->file);
	}
	free(row);
	return 0;
}

int GT3ClosePrinter(Job *job)
{
	fseek(job->file, 0, SEEK_SET);
	fprintf(job->file, "P6\n%10d %10d\n255\n", job->width, job->rows);
	fclose(job->file);
	free(job);
	return 0;
}

/* Prints a PBM (P1) or PPM (P3) file scaled into rc: inclusive, in 1/200 inch. */
int GT3PrintFile(const uint16_t *szPrinter, GTOPTION option, GTRECT rc, const uint16_t *szFile, int32_t bWhite)
{
	char path[4096], magic[3];
	int w, h, max = 1, v[3], ret;
	Job *job;
	utf8(szFile, path, sizeof path);
	FILE *in = fopen(path, "r");
	if (!in || fscanf(in, "%2s %d %d", magic, &w, &h) != 3 || (magic[1] == '3' && fscanf(in, "%d", &max) != 1)) {
		if (in) fclose(in);
		return -3;
	}
	uint8_t *pixels = malloc((size_t)w * h * 3);
	for (int i = 0; i < w * h; i++) {
		if (magic[1] == '1') { fscanf(in, "%1d", v); v[0] = v[1] = v[2] = (1 - v[0]) * max; }
		else fscanf(in, "%d %d %d", v, v + 1, v + 2);
		for (int c = 0; c < 3; c++) pixels[i * 3 + c] = v[c] * 255 / max;
	}
	fclose(in);
	if ((ret = GT3OpenPrinter(&job, szPrinter, option)) < 0) { free(pixels); return ret; }
	int scale = job->dpi / 200, left = rc.left * scale, top = rc.top * scale;
	int width = (rc.right - rc.left + 1) * scale, height = (rc.bottom - rc.top + 1) * scale;
	uint8_t *band = malloc(job->width * 3);
	for (int r = 0; r < height; r++) {
		memset(band, 255, job->width * 3);
		for (int x = 0; x < width && left + x < job->width; x++) {
			const uint8_t *p = pixels + ((size_t)(r * h / height) * w + x * w / width) * 3;
			band[(left + x) * 3] = p[2]; band[(left + x) * 3 + 1] = p[1]; band[(left + x) * 3 + 2] = p[0];
		}
		GT3ProcessImage(job, (GTSIZE){ job->width, 1 }, band, top + r);
	}
	free(band);
	free(pixels);
	return GT3ClosePrinter(job);
}

int32_t IsIconic(void *hWnd) { return 0; }
int32_t ShowWindowAsync(void *hWnd, int32_t nCmdShow) { return 0; }
int32_t SetForegroundWindow(void *hWnd) { return 0; }
