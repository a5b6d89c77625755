#!/usr/bin/env python3
"""Checks that every resource the window names is defined, so that the pages load on Windows.

Usage: checkresources.py <WinUI generic.xaml> <xaml or .cs file>...

- Each {StaticResource}/{ThemeResource}/ResourceKey key of a XAML file must be an x:Key of that
  file, of a dictionary it merges, of App.xaml (and what App.xaml merges), of WinUI's generic.xaml,
  or one of the accent colours the system supplies; each key C# reads from Resources[...] likewise.
- Each string ID (MNU_, MSG_, MMU_, FUS_, MU_, IDS_ literals of the C# and XAML), each x:Uid with its
  property, must have an entry in Strings/en-US/Resources.resw.
Prints what is missing and exits 1 if anything is.
"""
import os
import re
import sys

ID = re.compile(r'"((?:MNU|MSG|MMU|FUS|MU|IDS)_\w+)"')
XAML_ID = re.compile(r'[=\s"](?:ConverterParameter=)?((?:MNU|MSG|MMU|FUS|MU|IDS)_\w+)["}\s,]')
USE = re.compile(r'\{(?:StaticResource|ThemeResource)\s+(?:ResourceKey=)?([\w.]+)\s*\}|<StaticResource\s+ResourceKey="([\w.]+)"')
CS_USE = re.compile(r'Resources(?:\[|\.TryGetValue\()"(\w+)"|const string \w*StyleName = "(\w+)"')
KEY = re.compile(r'x:Key="([\w.]+)"')
MERGED = re.compile(r'<ResourceDictionary\s+Source="ms-appx:///([^"]+)"')
UID = re.compile(r'<([\w:.]+)\b[^>]*?\bx:Uid="(\w+)"', re.S)
SYSTEM = {'SystemAccentColor'} | {f'SystemAccentColor{s}{n}' for s in ('Light', 'Dark') for n in (1, 2, 3)}
# The property an x:Uid fills, by element: Text for text elements and menu items, Label for app bar
# buttons, Content for buttons and items.
UID_PROPERTY = {'TextBlock': 'Text', 'Run': 'Text', 'ListFlyoutItem': 'Text', 'AppBarButton': 'Label'}


def read(path):
    with open(path, encoding='utf-8-sig') as f:
        return f.read()


def keys_of(path, root, seen=None):
    """x:Keys of a XAML file and of the dictionaries it merges."""
    seen = seen if seen is not None else set()
    if path in seen or not os.path.exists(path):
        return set()
    seen.add(path)
    text = read(path)
    keys = set(KEY.findall(text))
    for source in MERGED.findall(text):
        keys |= keys_of(os.path.join(root, source), root, seen)
    return keys


def main():
    generic, files = sys.argv[1], sys.argv[2:]
    root = os.getcwd()
    app = keys_of(os.path.join(root, 'src', 'App.xaml'), root) | set(KEY.findall(read(generic))) | SYSTEM
    resw = set(re.findall(r'<data name="([\w.]+)"', read(os.path.join(root, 'Strings', 'en-US', 'Resources.resw'))))
    missing = []
    for path in files:
        text = read(path)
        if path.endswith('.xaml'):
            defined = app | keys_of(os.path.join(root, path), root)
            uses = {a or b for a, b in USE.findall(text)}
            ids = set(XAML_ID.findall(text))
            for element, uid in UID.findall(text):
                name = element.split(':')[-1]
                ids.add(f'{uid}.{UID_PROPERTY.get(name, "Content")}')
        else:
            defined = app
            uses = {a or b for a, b in CS_USE.findall(text)}
            ids = set(ID.findall(text))
        missing += [f'{path}: resource {k}' for k in sorted(uses - defined)]
        missing += [f'{path}: string {i}' for i in sorted(ids - resw)]
    for line in missing:
        print(line)
    return 1 if missing else 0


if __name__ == '__main__':
    sys.exit(main())
