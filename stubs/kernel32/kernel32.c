/*
 * Stands in for the Win32 kernel32 functions that 002 SELBERO.DTM imports (IniFile, PerformanceTime,
 * ToolFunctions): GetPrivateProfileString, WritePrivateProfileString, QueryPerformanceCounter,
 * QueryPerformanceFrequency and Beep. Built with gcc into bin/libkernel32.so (002's csproj) and mapped
 * by the <dllmap> lines of bin/SELBERO.DTM.dll.config, so the DllImports run unchanged under Mono.
 *
 * INI files as Win32 reads and writes them: [section] lines, key=value lines, ';' comments, section and
 * key names compared without case, blanks around names and values dropped, one pair of quotes around a
 * value dropped; a missing file, section or key gives the default. Writing: a NULL key deletes the
 * section, a NULL value deletes the key, otherwise the key is replaced or added (the section and the
 * file are created when missing); lines are written with CRLF. Backslashes in the file name are read as
 * slashes.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>

typedef struct { char **line; int count; } Lines;

static char *unix_path(const char *path)
{
	char *p = strdup(path), *c;
	for (c = p; *c; c++)
		if (*c == '\\') *c = '/';
	return p;
}

static void lines_free(Lines *l)
{
	int i;
	for (i = 0; i < l->count; i++) free(l->line[i]);
	free(l->line);
	l->line = NULL;
	l->count = 0;
}

static void lines_insert(Lines *l, int at, const char *text)
{
	l->line = realloc(l->line, sizeof(char *) * (l->count + 1));
	memmove(l->line + at + 1, l->line + at, sizeof(char *) * (l->count - at));
	l->line[at] = strdup(text);
	l->count++;
}

static void lines_remove(Lines *l, int at, int n)
{
	int i;
	for (i = at; i < at + n; i++) free(l->line[i]);
	memmove(l->line + at, l->line + at + n, sizeof(char *) * (l->count - at - n));
	l->count -= n;
}

/* Reads the file's lines without their line ends; 0 when the file cannot be read. */
static int lines_read(const char *file, Lines *l)
{
	char *path = unix_path(file), *buf = NULL;
	size_t cap = 0;
	ssize_t n;
	FILE *f = fopen(path, "rb");
	free(path);
	l->line = NULL;
	l->count = 0;
	if (!f) return 0;
	while ((n = getline(&buf, &cap, f)) >= 0) {
		while (n > 0 && (buf[n - 1] == '\n' || buf[n - 1] == '\r')) buf[--n] = 0;
		lines_insert(l, l->count, buf);
	}
	free(buf);
	fclose(f);
	return 1;
}

static int lines_write(const char *file, Lines *l)
{
	char *path = unix_path(file);
	FILE *f = fopen(path, "wb");
	int i;
	free(path);
	if (!f) return 0;
	for (i = 0; i < l->count; i++) fprintf(f, "%s\r\n", l->line[i]);
	return fclose(f) == 0;
}

/* Copies s[0..n) without leading and trailing blanks into a new string. */
static char *trimmed(const char *s, size_t n)
{
	char *r;
	while (n > 0 && isspace((unsigned char)*s)) { s++; n--; }
	while (n > 0 && isspace((unsigned char)s[n - 1])) n--;
	r = malloc(n + 1);
	memcpy(r, s, n);
	r[n] = 0;
	return r;
}

/* The section name of a "[name]" line, NULL for any other line. */
static char *section_of(const char *line)
{
	const char *s = line, *e;
	while (isspace((unsigned char)*s)) s++;
	if (*s != '[') return NULL;
	e = strchr(s, ']');
	if (!e) return NULL;
	return trimmed(s + 1, e - s - 1);
}

/* The key of a "key=value" line (value in *value when asked), NULL for any other line. */
static char *key_of(const char *line, char **value)
{
	const char *s = line, *eq;
	while (isspace((unsigned char)*s)) s++;
	if (*s == ';' || *s == '[' || !(eq = strchr(s, '='))) return NULL;
	if (value) *value = trimmed(eq + 1, strlen(eq + 1));
	return trimmed(s, eq - s);
}

/* Index of the section's header line, -1 when missing; *end gets the index after its last line. */
static int find_section(Lines *l, const char *section, int *end)
{
	int i, start = -1;
	for (i = 0; i < l->count; i++) {
		char *name = section_of(l->line[i]);
		if (name) {
			int match = strcasecmp(name, section) == 0;
			free(name);
			if (start >= 0) break;
			if (match) start = i;
		}
	}
	*end = i;
	return start;
}

/* Index of the key's line within the section's lines, -1 when missing. */
static int find_key(Lines *l, int start, int end, const char *key, char **value)
{
	int i;
	for (i = start + 1; i < end; i++) {
		char *k = key_of(l->line[i], value);
		if (k) {
			int match = strcasecmp(k, key) == 0;
			free(k);
			if (match) return i;
			if (value) { free(*value); *value = NULL; }
		}
	}
	return -1;
}

/* Copies a list of strings into buf, each ended by 0, the list ended by another 0. */
static unsigned int copy_list(char **items, int n, char *buf, unsigned int size)
{
	unsigned int pos = 0;
	int i;
	if (size < 2) { if (size) buf[0] = 0; return 0; }
	for (i = 0; i < n; i++) {
		size_t len = strlen(items[i]);
		if (pos + len + 2 > size) {
			size_t fit = size - 2 - pos;
			memcpy(buf + pos, items[i], fit);
			buf[size - 2] = 0;
			buf[size - 1] = 0;
			return size - 2;
		}
		memcpy(buf + pos, items[i], len + 1);
		pos += len + 1;
	}
	buf[pos] = 0;
	return pos;
}

unsigned int GetPrivateProfileString(const char *section, const char *key, const char *def,
	char *buf, unsigned int size, const char *file)
{
	Lines l;
	char *found = NULL, *text;
	unsigned int len;
	int start = -1, end = 0, i;

	if (!buf || size == 0) return 0;
	lines_read(file, &l);
	if (section) start = find_section(&l, section, &end);

	if (!section || !key) {
		/* all section names, or all keys of the section */
		char **items = malloc(sizeof(char *) * (l.count + 1));
		int n = 0;
		for (i = section ? start + 1 : 0; (section ? (start >= 0 && i < end) : i < l.count); i++) {
			char *name = section ? key_of(l.line[i], NULL) : section_of(l.line[i]);
			if (name) items[n++] = name;
		}
		len = copy_list(items, n, buf, size);
		for (i = 0; i < n; i++) free(items[i]);
		free(items);
		lines_free(&l);
		return len;
	}

	if (start >= 0) find_key(&l, start, end, key, &found);
	lines_free(&l);
	if (found) {
		size_t n = strlen(found);
		if (n >= 2 && (found[0] == '"' || found[0] == '\'') && found[n - 1] == found[0]) {
			memmove(found, found + 1, n - 2);
			found[n - 2] = 0;
		}
		text = found;
	} else {
		text = trimmed(def ? def : "", def ? strlen(def) : 0);
	}
	len = strlen(text);
	if (len > size - 1) len = size - 1;
	memcpy(buf, text, len);
	buf[len] = 0;
	free(text);
	return len;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
	Lines l;
	int start, end, at, ok;
	char *line;

	if (!section || !file) return 0;
	lines_read(file, &l);
	start = find_section(&l, section, &end);
	if (!key) {
		if (start >= 0) lines_remove(&l, start, end - start);
	} else if (!value) {
		if (start >= 0 && (at = find_key(&l, start, end, key, NULL)) >= 0) lines_remove(&l, at, 1);
	} else {
		if (asprintf(&line, "%s=%s", key, value) < 0) { lines_free(&l); return 0; }
		if (start < 0) {
			char *header;
			if (asprintf(&header, "[%s]", section) < 0) { free(line); lines_free(&l); return 0; }
			lines_insert(&l, l.count, header);
			lines_insert(&l, l.count, line);
			free(header);
		} else if ((at = find_key(&l, start, end, key, NULL)) >= 0) {
			free(l.line[at]);
			l.line[at] = strdup(line);
		} else {
			/* after the section's last non-blank line */
			at = end;
			while (at > start + 1 && l.line[at - 1][strspn(l.line[at - 1], " \t")] == 0) at--;
			lines_insert(&l, at, line);
		}
		free(line);
	}
	ok = lines_write(file, &l);
	lines_free(&l);
	return ok;
}

/* Monotonic clock in nanoseconds. */
int QueryPerformanceCounter(int64_t *count)
{
	struct timespec ts;
	if (clock_gettime(CLOCK_MONOTONIC, &ts) != 0) return 0;
	*count = (int64_t)ts.tv_sec * 1000000000LL + ts.tv_nsec;
	return 1;
}

int QueryPerformanceFrequency(int64_t *frequency)
{
	*frequency = 1000000000LL;
	return 1;
}

/* The terminal bell, then waits for the tone's duration as Win32 does. */
int Beep(unsigned int frequency, unsigned int duration)
{
	(void)frequency;
	fputc('\a', stderr);
	fflush(stderr);
	usleep(duration * 1000);
	return 1;
}
